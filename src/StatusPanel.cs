/*
 * Panel that holds a target root transform and a title text, both assigned from the scene.
 */
using App.Core;
using App.Utilities;
using UnityEngine;
using UnityEngine.UI;

public class StatusPanel : PanelBase
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    public void ApplyData(ProgressRecord proto)
    {
    }

    public Transform TargetRoot;

    public Text TitleText;
}
