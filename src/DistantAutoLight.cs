/*
 * Turns a Light on or off by the player's distance, checking about every 0.3 seconds rather than
 * every frame. When the player is within 10 units, the light is enabled and the root object's
 * third child gets turnedOnMaterial. At 10 units or more, both are reverted. isTurnedOn makes each
 * switch happen once per crossing.
 */
using UnityEngine;

public class DistantAutoLight : MonoBehaviour {

	bool isTurnedOn = false;
	/// <summary>
	/// Starting at 1 makes the first distance check run on the first frame.
	/// </summary>
	double checkCounter = 1;
	float offIntensity = 0;
	float turnOnDist = 10;
	float turnedIntensity = 1;
	public Material turnedOnMaterial;
	public Material turnedOffMaterial;
	bool init=false;

	void Start () {
	
	}
	
	void Update () {
		// On the first frame, the light is forced dark, while its enabled flag stays as set in the
		// scene.
		if(!init){
			GetComponent<Light>().intensity = offIntensity;
			
			isTurnedOn = false;
			init = true;
		}
	
		checkCounter+=Time.deltaTime;
		if(checkCounter>.3){
			float dist = Vector3.Distance(LevelMain.thisRef.player.transform.position, this.transform.position);
			if(dist<turnOnDist && !isTurnedOn){
				GetComponent<Light>().intensity = turnedIntensity;
				GetComponent<Light>().enabled = true;
				
				GameObject rootLampa = gameObject.transform.root.gameObject;
				GameObject partLightLampaLightning = rootLampa.transform.GetChild(2).gameObject;
				partLightLampaLightning.GetComponent<Renderer>().sharedMaterial = turnedOnMaterial;
				
				
				isTurnedOn = true;
			}
			if(dist >= turnOnDist && isTurnedOn){
				GetComponent<Light>().intensity = offIntensity;
				GetComponent<Light>().enabled = false;
				
				GameObject rootLampa = gameObject.transform.root.gameObject;
				GameObject partLightLampaLightning = rootLampa.transform.GetChild(2).gameObject;
				partLightLampaLightning.GetComponent<Renderer>().sharedMaterial = turnedOffMaterial;
				isTurnedOn = false;
			}
			checkCounter = 0;
		}
	
	}
}
