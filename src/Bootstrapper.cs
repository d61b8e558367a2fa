using System.Timers;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Bootstrapper : ButtonBase
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
