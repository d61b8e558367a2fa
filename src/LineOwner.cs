// Who a line in the message list comes from; it colours the line's title.
public enum LineOwner
{
	Player,
	System,
	Test,
	Guild,
	Whisper,
	IncomingWhisper
}
