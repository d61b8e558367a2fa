// How a hit lands: ApplyDamage and ChangeHealth deal with Normal and Critical hits, a Blocked hit
// returns early and a Miss does nothing.
public enum HitType
{
	Normal,
	Critical,
	Miss,
	Blocked
}
