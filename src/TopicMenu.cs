/*
 * Builds a two-level menu in Awake: one button per descriptor from NameGenerator2, each of which
 * opens the sub-panel and rebuilds it with that descriptor's title set. Pressing an entry
 * dispatches a Code56 event carrying a card created from the entry's name. EventBus Code51 shows
 * the menu, and a tap first closes the sub-panel and only then the menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TopicMenu : PanelBase
{

    public Transform topicContainer;
    public Transform subPanel;
    public Transform subContainer;
    // Use this for initialization
    void Start()
    {

    }

    private void Awake()
    {
        // Buttons are built once in Awake, so descriptors added later do not appear.
        List<string> topics = NameGenerator2.GetInstance().Descriptors;
        for (int i = 0; i < topics.Count; i++)
        {
            // Each iteration has its own local, so every click handler keeps its own topic.
            string topic = topics[i];
            GameObject topicObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.ori("CXRlbVRleHQ="));
            topicObject.transform.SetParent(topicContainer);
            topicObject.transform.localScale = Vector3.one;
            topicObject.transform.Find(StringDecoder.ori("")).GetComponent<Text>().text = topic;
            topicObject.transform.GetComponent<Button>().onClick.AddListener(delegate
            {
                NativeAudio.GetInstance().PlayCue(StringDecoder.org(""), null);
                subPanel.gameObject.SetActive(true);
                // Old entries are removed before the new set is spawned, so switching topics never
                // stacks lists.
                GameUtils.DestroyAllChildren(subContainer);
                List<string> entries = NameGenerator2.GetInstance().FindTitleSet(topic);
                for (int j = 0; j < entries.Count; j++)
                {
                    // Captured per iteration so each entry's handler creates the card for its own
                    // name.
                    string entryName = entries[j];
                    GameObject entryObject = ResourceCache.GetInstance().SpawnPrefab(StringDecoder.org("IXRlbVRleHQ="));
                    entryObject.transform.SetParent(subContainer);
                    entryObject.transform.localScale = Vector3.one;
                    entryObject.transform.Find(StringDecoder.org("")).GetComponent<Text>().text = entryName;
                    entryObject.transform.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        NativeAudio.GetInstance().PlayCue(StringDecoder.orh(""), null);
                        EventBus.GetInstance().Dispatch(EventBus.EventKind.Code56, CardFactory.GetInstance().CreateCard(entryName, 0, -1, false, 1f));
                    }
                    );
                }
            });
        }
    }
    public override void OnPanelEvent(EventBus.EventKind kind, object data)
    {
        if (kind == EventBus.EventKind.Code51)
        {
            this.gameObject.SetActive(true);
        }
    }
    void Update()
    {

    }
    public override void OnTap(TouchPointInfo point)
    {
        NativeAudio.GetInstance().PlayCue(StringDecoder.orj(""), null);
        // A tap with the sub-panel open closes only it, so two taps are needed to leave from a
        // sub-list.
        if (subPanel.gameObject.activeSelf)
        {
            subPanel.gameObject.SetActive(false);
            return;
        }
        this.gameObject.SetActive(false);
    }
}
