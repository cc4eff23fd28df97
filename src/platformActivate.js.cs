using System;
using UnityEngine;

[Serializable]
public class platformActivate : MonoBehaviour
{
    public bool forIos;
    public bool forStandalone;
    public bool forAndroid;
    bool keep = false;
    
    public virtual void Start()
    {
       // Only forStandalone is checked, so objects flagged just for iOS or Android are disabled.
       if (forStandalone == true)
          keep = true;

        if (keep == false)
            this.gameObject.SetActive(false);
    }
}
