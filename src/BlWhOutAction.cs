/*
 * Fades a full-screen sprite owned by the nightmare scenario effect manager to black or white,
 * between two opacities. After the base delay, UpdateAction fetches the fade objects once and sets
 * the color. IsCompletable is polled repeatedly; it starts the fade coroutine once the sprite is
 * known and reports completion when the coroutine ends. DoComplete hides the fade object only when
 * IsAutoClosed is set, so otherwise the screen stays covered after the action.
 */
using System.Collections;
using UnityEngine;

public class BlWhOutAction : EventAction {

	[SerializeField]
	bool isBlackOut = true;
	[SerializeField]
	bool IsAutoClosed;
	[SerializeField]
	float startOpacity;
	[SerializeField]
	float endOpacity = 1f;
	[SerializeField]
	float fadeTime = 2f;

	GameObject fadeObjParent;
	GameObject fadeObject;

	UISprite fadeObjSprite;
	
	bool IsExecute;
	bool IsStartScreenAction;
	bool IsCompleted;

	public override void Setup() {
		base.Setup();
		currentAccumTime = 0;
		IsExecute = false;
		IsStartScreenAction = false;
		IsCompleted = false;
	}

	protected override void UpdateAction() {
		currentAccumTime += Time.deltaTime;

		if (currentAccumTime >= delay) {
			// Holding the timer just past delay (for delay 2 it stays at 3) stops it from growing
			// while every later check stays true.
			currentAccumTime = (delay + 1);
		}

		if (currentAccumTime >= delay && IsExecute == false) {
			if(DungeonNightmareManager.instance.nightmareScenarioEffectManager == null) {
				DungeonNightmareManager.instance.InitNightmareScenarioEffectManager();
			}
			fadeObjParent = DungeonNightmareManager.instance.nightmareScenarioEffectManager.gameObject;
			fadeObject = DungeonNightmareManager.instance.nightmareScenarioEffectManager.fadeScreenObj;
			GameObject holeObject = DungeonNightmareManager.instance.nightmareScenarioEffectManager.holeScreenObj;

			// If any object is missing, IsExecute stays false and the lookup is tried again on the
			// next update.
			if (fadeObjParent == null || fadeObject == null) return ;
			if(holeObject != null) {
				holeObject.SetActive(false);
			}

			fadeObjSprite = fadeObject.GetComponent<UISprite>();
			if(fadeObjSprite == null) return ;
			if (isBlackOut) {
				fadeObjSprite.color = Color.black;
			} else {
				fadeObjSprite.color = Color.white;
			}
			IsExecute = true;
		}
	}

	protected override bool IsCompletable() {
		StartScreenAction();
		if (IsExecute && IsCompleted) {
			return true;
		}

		return false;
	}

	protected override void DoComplete() {
		if (IsAutoClosed) {
			fadeObject.SetActive(false);
		}
	}

	private void StartScreenAction() {
		if(IsStartScreenAction) {
			return ;
		}

		if(fadeObjSprite == null) {
			return ;
		}

		IsStartScreenAction = true;
		fadeObjSprite.alpha = startOpacity;
		IsCompleted = false;

		fadeObjParent.SetActive(true);
		fadeObject.SetActive(true);

		StartCoroutine(IEShowFadeOut());
	}

	IEnumerator IEShowFadeOut() {
		// One step per 0.02-second wait gives 50 steps a second. Example: start 0, end 1 and
		// fadeTime 2 give 0.01 per step and about 100 steps, roughly two seconds.
		float increaseAlpha = (endOpacity - startOpacity) / (50 * fadeTime);

		while (true) {
			fadeObjSprite.alpha += increaseAlpha;
			// If start and end opacity are equal, the first test ends the loop at once.
			if (endOpacity >= startOpacity && fadeObjSprite.alpha >= endOpacity) {
				fadeObjSprite.alpha = Mathf.Clamp(fadeObjSprite.alpha, 0, endOpacity);
				break;
			}
			if (endOpacity < startOpacity && fadeObjSprite.alpha <= endOpacity) {
				// When fading down, the value is already at or below endOpacity, so the clamp only
				// keeps it from going under 0.
				fadeObjSprite.alpha = Mathf.Clamp(fadeObjSprite.alpha, 0, endOpacity);
				break;
			}
			yield return new WaitForSeconds(0.02f);
		}

		IsCompleted = true;
	}

	public override string ExtractionSetupDataToStr() {
		string setupData = base.ExtractionSetupDataToStr();

		setupData += GameEventParser.StrdataSpliter(IsAutoClosed.ToString()); 
		setupData += GameEventParser.StrdataSpliter(isBlackOut.ToString()); 
		setupData += GameEventParser.StrdataSpliter(startOpacity.ToString()); 
		setupData += GameEventParser.StrdataSpliter(endOpacity.ToString()); 
		setupData += GameEventParser.StrdataSpliter(fadeTime.ToString());
		return setupData;
	}
	public override int SelfSetupData(params string[] datas) {
		int curStrIndex = base.SelfSetupData(datas);

		// Read in the same order as written above; a missing bool reads as false.
		IsAutoClosed = GameEventParser.GetStrTypeBool(datas, curStrIndex++, false); 
		isBlackOut = GameEventParser.GetStrTypeBool(datas, curStrIndex++, false); 
		startOpacity = GameEventParser.GetStrTypeFloat(datas, curStrIndex++); 
		endOpacity = GameEventParser.GetStrTypeFloat(datas, curStrIndex++); 
		fadeTime = GameEventParser.GetStrTypeFloat(datas, curStrIndex++);
		return 0; 
	}

	public override void OnSkipEventScript() {
		
	}
}
