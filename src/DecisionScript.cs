/*
 * Shows a sprite for an umpire call or shot-timing grade and slides it across the view with
 * LeanTween. SetAnimation picks the sprite, places the renderer at (15, 5, 0) at half alpha and
 * calls PlayAnimation. PlayAnimation slides the sprite in, then slides it out while fading, and
 * finally disables the renderer.
 */
using UnityEngine;

public class DecisionScript : MonoBehaviour 
{

	public Sprite fourSprite;
	public Sprite sixSprite;
	public Sprite outSprite;
	public Sprite notOutSprite;
	public Sprite veryearlySprite;
	public Sprite earlySprite;
	public Sprite goodSprite;
	public Sprite lateSprite;
	public Sprite verylateSprite;
	public Sprite missedSprite;
	public Sprite perfectSprite;

	public SpriteRenderer decisionObject;
	
	public float delay; 
	
	// Use this for initialization
	void Start () 
	{
	

	}

	public enum Decisions{
		UMPIRE_DEFAULT,
		UMPIRE_NOT_OUT,
		UMPIRE_OUT,
		UMPIRE_FOUR,
		UMPIRE_SIX,
		VERY_EARLY,
		EARLY,
		GOOD,
		LATE,
		VERY_LATE,
		MISSED,
		PERFECT,
	};

	public void SetAnimation(Decisions decision){

		switch (decision) {
			// UMPIRE_DEFAULT and unlisted values keep the previous sprite but still replay the
			// animation.
			case Decisions.UMPIRE_DEFAULT:
				break;
			case Decisions.UMPIRE_NOT_OUT:
				decisionObject.sprite = notOutSprite;
				break;
			case Decisions.UMPIRE_OUT:
				decisionObject.sprite = outSprite;
				break;
			case Decisions.UMPIRE_FOUR:
				decisionObject.sprite = fourSprite;
			   	break;
			case Decisions.UMPIRE_SIX:
				decisionObject.sprite = sixSprite;
				break;
			// The very early and very late grades reuse the early and late sprites.
			case Decisions.VERY_EARLY:
				decisionObject.sprite = earlySprite;
				break;
			case Decisions.EARLY:
				decisionObject.sprite = earlySprite;
				break;
			case Decisions.GOOD:
				decisionObject.sprite = goodSprite;
				break;
			case Decisions.LATE:
				decisionObject.sprite = lateSprite;
				break;
			case Decisions.VERY_LATE:
				decisionObject.sprite = lateSprite;
				break;
			case Decisions.MISSED:
				decisionObject.sprite = missedSprite;
				break;
			case Decisions.PERFECT:
				decisionObject.sprite = perfectSprite;
				break;
				default:
				break;
		}

		decisionObject.gameObject.transform.position=new Vector3(15,5,0);
		Color temp =  decisionObject.gameObject.GetComponent<SpriteRenderer>().color;
		temp.a = 0.5f;
		decisionObject.gameObject.GetComponent<SpriteRenderer>().color = temp;

		PlayAnimation();
	}

	void PlayAnimation () 
	{

		// Any sprite other than four or six sets delay to 0.5; for four and six, delay keeps its
		// current value, which is the inspector value or the 0.5 left by an earlier call.
		if (decisionObject.sprite != sixSprite && decisionObject.sprite !=fourSprite) {
			delay=0.5f;
		}
			decisionObject.enabled = true;
			// Example with delay 0.5: the sprite reaches local x 0 after 1 s and starts back
			// toward -15 at 1.5 s. It starts fading at 1.75 s and is disabled at 2.25 s, while the
			// slide out runs until 2.5 s.
			LeanTween.moveLocalX(decisionObject.gameObject, 0, 1).setEase (LeanTweenType.easeInQuart).setOnComplete (()=>{
				LeanTween.moveLocalX (decisionObject.gameObject, -15, 1).setEase (LeanTweenType.easeOutQuart).setDelay (delay);
				LeanTween.alpha(decisionObject.gameObject, 0f, 0.5f).setDelay(delay *1.5f).setOnComplete ( ()=>{
					decisionObject.enabled = false;
				});
			});
			LeanTween.alpha(decisionObject.gameObject, 1f, 0.5f);
	}
}
