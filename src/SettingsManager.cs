/*
 * Applies stored graphics and audio preferences to this object's image effects, to the shadow
 * distance and to the listener volume. Start caches whichever effect components sit on this
 * object, sets the volume from volumeSet and then runs updateEffects. Both public methods can be
 * called again later to reapply changed settings.
 */
using UnityEngine;

public class settingsManager : MonoBehaviour {
	DepthOfFieldScatter dofEffect;
	FastBloom bloomEffect;
	SunShafts shaftEffect;
	ContrastStretchEffect contrastEffect;
	ScreenOverlay vignetteEffect;
	NoiseAndGrain grainEffect;
	float volumeSet;
	
	void Start(){
		// GetComponent yields null for an effect that is not on this object, and updateEffects
		// skips those.
		dofEffect = (DepthOfFieldScatter) this.GetComponent(typeof(DepthOfFieldScatter));
		bloomEffect = (FastBloom) this.GetComponent(typeof(FastBloom));
		shaftEffect = (SunShafts) this.GetComponent(typeof(SunShafts));
		contrastEffect = (ContrastStretchEffect) this.GetComponent(typeof(ContrastStretchEffect));
		vignetteEffect = (ScreenOverlay) this.GetComponent(typeof(ScreenOverlay));
		grainEffect = (NoiseAndGrain) this.GetComponent(typeof(NoiseAndGrain));
		volumeSet = PlayerPrefs.GetFloat("volumeSet");
		if(typeof(AudioListener) != null)
			updateVolume(volumeSet);
		updateEffects();
	}
	
	void Update(){
	}
	
	public void updateEffects(){
		// Each preference uses 0 for on. GetInt also returns 0 for a missing key, so shadows and
		// effects default to on.
		if(PlayerPrefs.GetInt("shadowSet") == 0){
			int qualityLevel = QualitySettings.GetQualityLevel();
			// 120 unless the quality level has a distance of its own below.
			QualitySettings.shadowDistance = 120f;
			if(qualityLevel == 0)
				QualitySettings.shadowDistance = 00f;
			if(qualityLevel == 1)
				QualitySettings.shadowDistance = 00f;
			if(qualityLevel == 2)
				QualitySettings.shadowDistance = 30f;
			if(qualityLevel == 3)
				QualitySettings.shadowDistance = 40f;
			if(qualityLevel == 4)
				QualitySettings.shadowDistance = 70f;
			if(qualityLevel == 5)
				QualitySettings.shadowDistance = 200f;	
		}
		else
			QualitySettings.shadowDistance = 0f;
		if(dofEffect != null){
			if(PlayerPrefs.GetInt("dofSet") == 0)
				dofEffect.enabled = true;
			else
				dofEffect.enabled = false;
		}
		if(bloomEffect != null){
			if(PlayerPrefs.GetInt("bloomSet") == 0)
				bloomEffect.enabled = true;
			else
				bloomEffect.enabled = false;
		}
		if(shaftEffect != null){
			if(PlayerPrefs.GetInt("sunshaftSet") == 0)
				shaftEffect.enabled = true;
			else
				shaftEffect.enabled = false;
		}
		if(contrastEffect != null){
			if(PlayerPrefs.GetInt("contrastSet") == 0)
				contrastEffect.enabled = true;
			else
				contrastEffect.enabled = false;
		}
		if(vignetteEffect != null){
			if(PlayerPrefs.GetInt("vignetteSet") == 0)
				vignetteEffect.enabled = true;
			else
				vignetteEffect.enabled = false;
		}
		if(grainEffect != null){
			if(PlayerPrefs.GetInt("grainSet") == 0)
				grainEffect.enabled = true;
			else
				grainEffect.enabled = false;
		}
	}
	
	public void updateVolume(float volumePos){
		// Because 2.2222223 is 1/0.45, this maps -0.225 to 0 and 0.225 to 1. A stored 0 gives (0 +
		// 0.225) × 2.2222223 = 0.5.
		AudioListener.volume = (volumePos + 0.225f) * 2.2222223f;
	}
}
