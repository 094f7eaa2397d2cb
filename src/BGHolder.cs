/*
 * Tints the three layered render queues of a background by tweening each queue's MaterialColor
 * with DOTween. Reaching the exit darkens all layers toward fixed colours. Entering the result
 * screen tweens them back to white and blends audio to the default snapshot. A shared darkened
 * flag lets Darken and Reset each run only once until the other one has run. ClearTweens stops any
 * running tweens before either starts new ones.
 */
using UnityEngine;
using DG.Tweening;

public class BGHolder : MonoBehaviour {

	public RenderQueue backRenderQueue;
	public RenderQueue middleRenderQueue;
	public RenderQueue frontRenderQueue;

	/// <summary>
	/// Each Set*Color call sets this true and each Reset*Color call sets it false, even when that
	/// layer's queue is missing and no tween starts.
	/// </summary>
	bool darkened = false;

	Tween backTween;
	Tween middleTween;
	Tween frontTween;

	private float lastTime;

	void OnEnable(){
		// Removing the handler with a new delegate in OnDisable works because delegates compare
		// equal when their target and method match.
		GameEvents.exitReachedEvent += new GameEvents.ExitReachedEventHandler(OnExitReachedEvent);
		GameEvents.gameStateEvent +=new GameEvents.GameStateEventHandler(HandleGameStateEvent);
	}

	void OnDisable(){
		GameEvents.exitReachedEvent -= new GameEvents.ExitReachedEventHandler(OnExitReachedEvent);
		GameEvents.gameStateEvent -=new GameEvents.GameStateEventHandler(HandleGameStateEvent);
	}

	void OnExitReachedEvent(){
        Debug.Log("Background at exit");
		Darken();
	}

	void HandleGameStateEvent(GameEvents.GameState state){
		if(state == GameEvents.GameState.InResultScreen)
		{
			Reset(); // reset background colour to defaults

            SoundManager.BlendToSnapshot(SoundManager.AudioSnapshotTypes.defaultSnapshot, 1.0f);
		}
	}

	public void Darken(){
		// Further exit events while already darkened do nothing, so a darken in progress is not
		// restarted.
		if(darkened)
			return;
		lastTime = Time.time;
		darkened = true;
		// Kill(false) stops earlier tweens where they are without jumping to their end values, so
		// the new tweens start from the current colours.
		ClearTweens();
        // All three layers use the same 2.2 second InQuart ease with no delay, so the change
        // starts slowly and finishes fast.
        SetBackColor(new Color(0.2431f, 0.4902f, 1f, 1f), 2.2f, 0, Ease.InQuart);
        SetMiddleColor(new Color(0.1843f, 0.3686f, 0.7529f, 1f), 2.2f, 0, Ease.InQuart);
        SetFrontColor(new Color(0.1216f, 0.2431f, 0.502f, 1f), 2.2f, 0, Ease.InQuart);
    }

	public void SetBackColor(Color color, float time = 1f, float delay = 0,Ease ease = Ease.OutQuad){
		darkened = true;
		if(backRenderQueue == null)
			return;
		// The getter and setter lambdas let DOTween move the property from its value at start
		// toward color. The tween is stored so ClearTweens can stop it.
		backTween = DOTween.To(() => backRenderQueue.MaterialColor, x => backRenderQueue.MaterialColor = x, color, time).SetDelay(delay).SetEase(ease);
	}

	public void SetMiddleColor(Color color, float time = 1f, float delay = 0, Ease ease = Ease.OutQuad){
		darkened = true;
		if(middleRenderQueue == null)
			return;
		middleTween = DOTween.To(() => middleRenderQueue.MaterialColor, x => middleRenderQueue.MaterialColor = x, color, time).SetDelay(delay).SetEase(ease);
	}

	public void SetFrontColor(Color color, float time = 1f, float delay = 0, Ease ease = Ease.OutQuad){
		darkened = true;
		if(frontRenderQueue == null)
			return;
		frontTween = DOTween.To(() => frontRenderQueue.MaterialColor, x => frontRenderQueue.MaterialColor = x, color, time).SetDelay(delay).SetEase(ease);
	}

	public void Reset(){
		// This only undoes a darkening. Calling it while already reset leaves the current tweens
		// running.
		if(darkened == false)
			return;
		darkened = false;
		ClearTweens();
		// The durations are staggered: back takes 0.8 s, middle 0.6 s and front 0.4 s, so the
		// front layer reaches white first.
		ResetBackColor(0.8f);
		ResetMiddleColor(0.6f);
		ResetFrontColor(0.4f);
	}

	public void ResetBackColor(float time = 1, float delay = 0){
		darkened = false;
		if(backRenderQueue == null)
			return;
		backTween = DOTween.To(() => backRenderQueue.MaterialColor, x => backRenderQueue.MaterialColor = x, Color.white, time).SetDelay(delay).SetEase(Ease.InQuad);
	}

	public void ResetMiddleColor(float time = 1, float delay = 0){
		darkened = false;
		if(middleRenderQueue == null)
			return;
		middleTween = DOTween.To(() => middleRenderQueue.MaterialColor, x => middleRenderQueue.MaterialColor = x, Color.white, time).SetDelay(delay).SetEase(Ease.InQuad);
	}

	public void ResetFrontColor(float time = 1, float delay = 0){
		darkened = false;
		if(frontRenderQueue == null)
			return;
		frontTween = DOTween.To(() => frontRenderQueue.MaterialColor, x => frontRenderQueue.MaterialColor = x, Color.white, time).SetDelay(delay).SetEase(Ease.InQuad);
	}

	void ClearTweens(){
		if(backTween != null) backTween.Kill(false);
		if(middleTween != null) middleTween.Kill(false);
		if(frontTween != null) frontTween.Kill(false);
	}
}
