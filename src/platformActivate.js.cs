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
       // forStandalone keeps the object anywhere; forIos and forAndroid keep it on their own platform.
       if (forStandalone == true)
          keep = true;
       if (forIos == true && Application.platform == RuntimePlatform.IPhonePlayer)
          keep = true;
       if (forAndroid == true && Application.platform == RuntimePlatform.Android)
          keep = true;

        if (keep == false)
            this.gameObject.SetActive(false);
    }
}
