/*
 * Runs a light power on the animal. usedLight switches it on: it enables the trigger collider,
 * particles and flare, and fades the loop volume up to 0.9. stopLight reverses all of it and fades
 * the volume to zero. While lit, it drains energy about once a second, scares enemies it touches
 * and activates light triggers it overlaps.
 */
using System;
using UnityEngine;

[Serializable]
public class antlerLight : MonoBehaviour
{
    public GameObject flare;
    public AudioClip flareSound;
    public GameObject lightParticles;
    private bool isOn;
    /// <summary>
    /// Starting at 0.9 makes the first flare sound and drain fire 0.1 s after the light turns on;
    /// stopLight restores this value.
    /// </summary>
    private float soundCounter = 0.9f;
    private float oldVolume;
    private float newVolume;
    private float goTime;
    private int lightPower;
    private int saveNum;

    public virtual void Start()
    {
        saveNum = PlayerPrefs.GetInt("saveNum");
        addPower();
    }

    public virtual void Update()
    {
        if (isOn)
        {
            soundCounter += Time.deltaTime;
            if (!(soundCounter <= 1))
            {
                audio.PlayOneShot(flareSound);
                soundCounter = 0;
                // The drain message goes two levels up, to the grandparent transform, asking for 2
                // energy per tick.
                transform.parent.parent.BroadcastMessage("doEnergy", 2.0f, SendMessageOptions.DontRequireReceiver);
            }
        }
        // The light stops when left shift or the power button is released, and in every frame
        // where saved energy is 2 or less, even while off.
        if (((Input.GetKeyUp("left shift") && isOn) || (Input.GetButtonUp("p1power") || !(PlayerPrefs.GetFloat("energy" + saveNum) > 2))))
            stopLight();
        // Dividing by 1.5 makes each volume fade take 1.5 s.
        goTime += Time.deltaTime / 1.5f;
        audio.volume = Mathf.Lerp(oldVolume, newVolume, goTime);
    }

    public virtual void mobilePowerButtonUp()
    {
        if (isOn)
            stopLight();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "Enemy") && isOn)
            other.BroadcastMessage("scaredAway", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (isOn)
            if (other.name == "SmartTrigger")
                other.SendMessage("activateByLight", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if ((other.tag == "Enemy" && isOn))
            other.BroadcastMessage("scaredEnd", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void addPower()
    {
        lightPower = PlayerPrefs.GetInt("lightPower" + saveNum);
    }

    public virtual void usedLight()
    {
        isOn = true;
        oldVolume = audio.volume;
        newVolume = 0.9f;
        goTime = 0;
        lightParticles.particleSystem.Play();
        // The collider is enabled only while lit, so the trigger callbacks above can only fire
        // then.
        collider.enabled = true;
        BroadcastMessage("turnOnFlare", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void stopLight()
    {
        soundCounter = 0.9f;
        isOn = false;
        oldVolume = audio.volume;
        newVolume = 0;
        goTime = 0;
        collider.enabled = false;
        BroadcastMessage("turnOffFlare", SendMessageOptions.DontRequireReceiver);
        lightParticles.particleSystem.Stop();
    }

    public virtual void Main()
    {
    }
}
