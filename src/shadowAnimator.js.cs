/*
 * Drives a light between day and night settings for angle, color and intensity. Start picks day or
 * night from the saved start time, and low quality levels switch off both the light and this
 * script. doDay and doNight record the starting angle and current color and reset the timer.
 * Update then blends toward the target over speed seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class shadowAnimator : MonoBehaviour
{
    public float speed = 30;
    public float max = 75;
    public float min = 0;
    public float dayIntensity = .25f;
    public float nightIntensity = .4f;

    bool doingDay;
    bool doingNight;
    float dayDir;
    float nightDir;
    float currentDir;

    Vector4 currentColor;
    float goTime;
    Vector4 dayColor;
    Vector4 nightColor;
    int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");

        int quality = QualitySettings.GetQualityLevel();

        // Quality levels 0 and 1 disable the light and this component, so Update never runs.
        if (quality < 2)
        {
            this.light.enabled = false;
            this.enabled = false;
        }

        dayDir = max;
        nightDir = min;

        dayColor = new Vector4(.95f, .65f, .41f, 1);
        nightColor = new Vector4(.43f, .47f, .64f, 1);

        // The saved start time is divided by 24, so it is read as hours. .55 of a day is 13.2
        // hours, so 13.2 or earlier counts as day.
        float time = PlayerPrefs.GetFloat("startTime" + saveNum) / 24;

        if (time <= .55f)
        {
            transform.light.color = dayColor;
            currentColor = dayColor;
            transform.light.intensity = dayIntensity;

            Vector3 angles = transform.eulerAngles;
            angles.x = dayDir;
            transform.eulerAngles = angles;
            // This rotation replaces the euler angles set just above.
            transform.rotation = Quaternion.Euler(dayDir, 180, 180);
        }

        if (time > .55f)
        {
            transform.light.color = nightColor;
            currentColor = nightColor;
            transform.light.intensity = nightIntensity;

            Vector3 angles = transform.eulerAngles;
            angles.x = nightDir;
            transform.eulerAngles = angles;
            transform.rotation = Quaternion.Euler(nightDir, 180, 180);
        }
    }

    public virtual void Update()
    {
        if (doingDay == true)
        {
            // goTime reaches 1 after speed seconds (30 by default) and keeps growing. The lerps
            // clamp it at 1, so the light then stays at its target.
            goTime = goTime + Time.deltaTime / speed;
            transform.rotation = Quaternion.Euler(Mathf.LerpAngle(currentDir, dayDir, goTime), 180, 180);
            transform.light.color = Vector4.Lerp(currentColor, dayColor, goTime);
            // Intensity always starts from the night value, not from the light's current
            // intensity.
            transform.light.intensity = Mathf.Lerp(nightIntensity, dayIntensity, goTime);
        }

        if (doingNight == true)
        {
            goTime = goTime + Time.deltaTime / speed;
            transform.rotation = Quaternion.Euler(Mathf.LerpAngle(currentDir, nightDir, goTime), 180, 180);
            transform.light.color = Vector4.Lerp(currentColor, nightColor, goTime);
            transform.light.intensity = Mathf.Lerp(dayIntensity, nightIntensity, goTime);
        }
    }

    public virtual void doDay()
    {
        doingDay = true;
        doingNight = false;

        currentDir = nightDir;
        currentColor = transform.light.color;
        goTime = 0;
    }

    public virtual void doNight()
    {
        doingNight = true;
        doingDay = false;

        currentDir = dayDir;
        currentColor = transform.light.color;
        goTime = 0;
    }
}
