/*
 * Fades an NGUI widget's alpha toward a target over several frames in a coroutine, and can
 * deactivate its game object once a fade to zero ends. A constructor or SetObject picks the kind
 * of target. SetFadeTarget stores the target, speed and disable flag in fields that the Fade
 * coroutine reads, and it stops any running fade first. ForceFade sets alpha and active state at
 * once, without the coroutine.
 */
using UnityEngine;
using System.Collections;

public class FadeController : MonoBehaviour
{
	public enum FadeType {OBJECT, NGUI};
	private FadeType thisType;

	private GameObject fadeObject;
	private UIWidget widget;

	private float fadeTarget;
	private float fadeSpeed = 1f;

	private bool shouldDisable;
	private bool shouldFade;

	private Coroutine fadeRoutine = null;

	public FadeController (GameObject o)
	{
		thisType = FadeType.OBJECT;
		fadeObject = o;
	}

	public FadeController(UIWidget o)
	{
		thisType = FadeType.NGUI;
		widget = o;
	}

	public void SetObject(GameObject o)
	{
		thisType = FadeType.OBJECT;
		fadeObject = o;		
	}

	public void SetObject(UIWidget o)
	{
		thisType = FadeType.NGUI;
		widget = o;
	}

	public void SetFadeTarget(float f, bool shouldDisableAtEnd = false)
	{
		SetFadeTarget (f, shouldDisableAtEnd, 1);
	}

	/// <summary>
	/// A positive target activates the object first, so an object hidden by an earlier fade-out
	/// shows again. A target at or below zero leaves the active state as it is.
	/// </summary>
	public void SetFadeTarget(float f, bool shouldDisableAtEnd, float speed)
	{
		fadeSpeed = speed;

		if (f > 0)
		{
			if (thisType == FadeType.OBJECT)
			{
				fadeObject.SetActive (true);
			}
			else
			{
				widget.gameObject.SetActive(true);
			}
		}


		fadeTarget = f;
		shouldDisable = shouldDisableAtEnd;
		shouldFade = true;

		// The running fade is stopped first, so two coroutines never push the same alpha toward
		// different targets.
		if (fadeRoutine != null)
		{
			this.StopCoroutine (fadeRoutine);
			fadeRoutine = null;
		}
		fadeRoutine = StartCoroutine (Fade ());
	}
	
	private IEnumerator Fade ()
	{
		if (thisType == FadeType.NGUI)
		{

			while (Mathf.Abs (widget.alpha - fadeTarget) > 0.01f)
			{
				// The Lerp factor speed*deltaTime closes a fixed share of the remaining gap each
				// frame, so the fade eases out. At speed 1 and 60 fps, alpha 1 heading to 0 drops
				// to about 0.983 after one frame. The loop ends once alpha is within 0.01.
				widget.alpha = Mathf.Lerp (widget.alpha, fadeTarget, fadeSpeed * Time.deltaTime);
				yield return new WaitForEndOfFrame();
			}
			
			if (shouldDisable)
			{
				// The object is deactivated only when the target is exactly 0. Otherwise the fade
				// just ends with alpha left within 0.01 of the target.
				if (Mathf.Abs(fadeTarget - widget.alpha) <= 0.01f && fadeTarget == 0)
				{
					widget.alpha = fadeTarget;
					shouldFade = false;
					widget.gameObject.SetActive(false);
					yield return null;
				}
			}
			else
			{
				if (Mathf.Abs(fadeTarget - widget.alpha) <= 0.01f)
				{
					widget.alpha = fadeTarget;
					shouldFade = false;
					yield return null;
				}
			}
		}

		else if (thisType == FadeType.OBJECT)
		{
			
		}
	}

	/// <summary>
	/// The parameters hide the fields of the same names, so the stored target and disable flag stay
	/// unchanged, and a running fade is not stopped.
	/// </summary>
	public void ForceFade(float fadeTarget, bool shouldDisable = false)
	{
		if (thisType == FadeType.NGUI)
		{
			widget.alpha = fadeTarget;
			widget.gameObject.SetActive(!shouldDisable);
		}

		else if (thisType == FadeType.OBJECT)
		{
			
		}
	}
}
