/*
 * Fades a sun or moon light's intensity between day and night values. Start sets the intensity
 * directly from the saved start time. doDay and doNight set a goal and restart a blend from the
 * current intensity over speed seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class skyLightsAnimator : MonoBehaviour
{
    public bool sun;
    public bool moon;
    public float speed = 40;

    bool apply;
    float currentIntensity;
    float goalIntensity;
    float goTime;
    int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");

        int quality = QualitySettings.GetQualityLevel();

        if (quality < 2)
        {
            this.light.enabled = false;
            this.enabled = false;
        }

        float time = PlayerPrefs.GetFloat("startTime" + saveNum) / 24;

        // Time is the saved hour divided by 24. A value of exactly .55 matches neither branch, so
        // the light keeps the intensity it already has.
        if (time < .55f)
        {
            if (sun == true)
                light.intensity = 2.5f;
            if (moon == true)
                light.intensity = 0;
        }

        if (time > .55f)
        {
            if (sun == true)
                light.intensity = 0;
            if (moon == true)
                light.intensity = 1.5f;
        }

        currentIntensity = this.light.intensity;    
    }

    public virtual void Update()
    {
        if (apply == true)
        {
            goTime = goTime + Time.deltaTime / speed;
            this.light.intensity = Mathf.Lerp(currentIntensity, goalIntensity, goTime);
        }
    }

    public virtual void doDay()
    {
        if (sun == true)
        {
            // The sun aims for 2.5 by day. If both sun and moon are checked, the moon's goal wins
            // because it is set last.
            goalIntensity = 2.5f;
        }

        if (moon == true)
        {
            goalIntensity = 0;
        }

        apply = true;
        currentIntensity = this.light.intensity;    
        goTime = 0;
    }

    public virtual void doNight()
    {
        if (sun == true)
        {
            goalIntensity = 0;
        }

        if (moon == true)
        {
            goalIntensity = 1.5f;
        }

        apply = true;
        currentIntensity = this.light.intensity;    
        goTime = 0;
    }
}
