/*
 * Animates a UI star that Start hides at scale zero until a Play method sets its type and starting
 * progress. Negative progress acts as a delay. Progress rises 0.5 per second, so 0 to 1 takes two
 * seconds. At the zero crossing sounds play; after that, "new" stars spawn an effect once and
 * wobble in scale, while other types fade in alpha. At 1 the scale settles to 1 and playback
 * stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAnimation : MonoBehaviour
{

public GameObject starEffect;
bool play = false;
float progress = 0;
float piOffset;

string animationType;

bool effectInited = false;

// Use this for initialization
void Start ()
{
		GetComponent<RectTransform>().localScale = Vector3.zero;
		piOffset = Random.Range(0f, 99f);
}

// Update is called once per frame
void Update ()
{
		if (play)
		{
				float lastProgress = progress;
				progress += Time.deltaTime * .5f;

				if (progress > 0 && lastProgress <= 0)
				{
						if(animationType == "new"){
						AudioController.Play("new-star");
						}
						AudioController.Play("star-blop");
				}
				if (progress < 0)
				{

						GetComponent<RectTransform>().localScale = new Vector3(0,0,0);
						return;
				}
				if(animationType == "new"){
				if (!effectInited)
				{
						GameObject effect = Instantiate(starEffect);
						effect.transform.SetParent(transform);
						effect.transform.localPosition = Vector3.zero;

						effectInited = true;
				}
				}
				else
				{
						GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						GetComponent<Image>().color = new Color(1, 1, 1, progress);
				}
				if (progress >= 1)
				{
						GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
						play = false;
				}
				else{
				if(animationType == "new")
				{

						// With a = 1-progress and b = 2a-1 clamped at 0, the first term peaks
						// early and is 0 once progress reaches 0.5 (at 0.25, b^4 = 0.0625 gives
						// about 0.98). The wobble and a*0.5 terms vanish at 1, so at the end the
						// scale is sin(π/2) = 1, matching the final snap.
						float a = 1-progress;
		float b = a*2-1;
		if(b<0) b = 0;
		float scale = Mathf.Sin(Mathf.PI* ( 1- (Mathf.Pow(b,4))))*5 + Mathf.Sin(Mathf.PI *Mathf.Pow(progress,1)*.5f)  + Mathf.Sin(piOffset + Mathf.Pow(progress,2)*35)*a*progress + a*0.5f;
		float scaleY = Mathf.Sin(Mathf.PI* ( 1- (Mathf.Pow(b,4))))*5 + Mathf.Sin(Mathf.PI *Mathf.Pow(progress,1)*.5f)  + Mathf.Cos(piOffset + Mathf.Pow(progress,2)*35)*a*progress + a*0.5f;
		GetComponent<RectTransform>().localScale = new Vector3( scale,scaleY,scale );
}
		}
}}

public void PlayAnimationNew(){
	animationType = "new";
	play = true;
	// A delay from -1.2 to -0.3 means 0.6 to 2.4 seconds before appearing, which staggers stars.
	progress = Random.Range(-1.2f,-.3f);
}

public void PlayAnimationNew(float delay){
	animationType = "new";
	play = true;
	progress = delay;
}

/// <summary>
/// For "fade", the alpha equals progress once it passes 0.
/// </summary>
public void PlayFadeOut(float delay){
	animationType = "fade";
	play = true;
	progress = delay;
}

}
