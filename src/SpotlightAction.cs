using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Soulgear.Stage;

/// <summary>
/// Dims the screen after the delay and opens up to two holes over chosen targets, then animates
/// them wider until the fade ends.
/// </summary>
public class SpotlightAction : EventAction
{
	//spotlight Target Struct
	[SerializeField]
	bool IsAutoClosed          = false;
	
	[Serializable]
	public struct spotlightTargetStruct
	{
		public float targetScreenX;     // 스팟 대상의 x 스크린 좌표.
		public float targetScreenY;     // 스팟 대상의 y 스크린 좌표.
		public string tileName;         // 스팟 대상의 타일 이름. 스팟 좌표보다 타일 이름 적용이 우선적으로 전달됨.
		public StageObjectType targetObjType; // 스팟 대상이 될 오브젝트 타입.
		public int    targetObjID;      // 스팟 대상의 애니멀 ID. ObjTag 적용이 우선적으로 전달됨.
		public string targetObjTag;     // 스팟 대상의 오브젝트 태그 이름.
		
	}

	
	[SerializeField]
	float fadeTime = 2f;              // 화면이 fade in/out 되는 시간. 
	[SerializeField]
	int  targetCount = 1;           // 스팓 대상 갯수. 최대 2개.
	[SerializeField]
	spotlightTargetStruct[] targetArray;        // 스팟 대상 정보들이 담겨있는 구조체.



	// private var
	private int spotlightCount      = 0;            // 스팟 갯수. 타겟 갯수와 같음.
	/// <summary>
	/// Each entry holds a viewport position in 0 to 1 for one hole.
	/// </summary>
	private BetterList<Vector3> spotlightPos        = null;            // 스팟 좌표 버퍼. x, y, radiusSize, shapeLight
	private GameObject fadeObjParent        = null;                 // fade 오브젝트가 담겨 있는 fade 캔버스.
	private GameObject holeFadeObject       = null;                 // fade 중앙 오브젝트.
	private Material spotMat        = null;                 // spotlight에 사용되는 머티리얼 원본

	// fade에 필요한 변수들.
	private float shapeLight        = 0f;
	private float radiusSize        = 0f;
	private float alpha = 0f;
	private bool IsExecute = false;
	// screen action에 필요한 변수들.
	private bool IsStartScreenAction        = false;
	private bool IsCompleted        = false;

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0;
		IsExecute = false;
		IsStartScreenAction = false;
		IsCompleted = false;
	}

	protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
		// Clamped past the delay so the float stops growing while the action waits for the fade.
		if(currentAccumTime >= delay)
        {
			currentAccumTime = delay + 1f;
        }

		// 핵심은 이거. 타이밍 컨트롤.
		if(currentAccumTime >= delay && !IsExecute)
        {
			//대쉬보드 인식 문제 수정.
			if(DungeonNightmareManager.instance.nightmareScenarioEffectManager == null)
            {
				DungeonNightmareManager.instance.InitNightmareScenarioEffectManager();
			}
			fadeObjParent = DungeonNightmareManager.instance.nightmareScenarioEffectManager.gameObject;
			holeFadeObject = DungeonNightmareManager.instance.nightmareScenarioEffectManager.holeScreenObj;
			GameObject fadeObject = DungeonNightmareManager.instance.nightmareScenarioEffectManager.fadeScreenObj;

			// If the effect objects are missing, IsExecute stays false and this is retried on
			// every update.
			if(fadeObjParent == null || holeFadeObject == null)
            {
				return;
			}

			if (fadeObject != null)
				fadeObject.SetActive(false);

			radiusSize = shapeLight = alpha = 0f;

			// material을 설정. 설정값에 따라서 shader 종류가 달라질 것.
			if(spotMat == null)
				spotMat = holeFadeObject.renderer.material;

			// targetCount 만큼 iterator.
			if (spotMat != null)
			{
				// 일단 vector 초기화.
				spotlightPos = new BetterList<Vector3>();
				

				// 화면에 보여질 타 대상 모두를 탐색한다.
				for (int i = 0; i < targetCount; ++i)
				{
					// screen 좌표 지정으로 대상으로 설정.
					if (targetArray[i].targetScreenX > 0f || targetArray[i].targetScreenY > 0f)
                    {
						Vector3 position = new Vector3(targetArray[i].targetScreenX, targetArray[i].targetScreenY);
						spotlightPos.Add(position);
					}

					// screen 좌표지정이 없고, tile이름을 지정한 경우.
					else if (GameStage.currentMap.FindTileWithText(targetArray[i].tileName) != null)
					{
						GameMapTile target = GameStage.currentMap.FindTileWithText(targetArray[i].tileName);
						spotlightPos.Add(GetTargetScreenPos(target.gameObject));
					}

					// instance 화된 오브젝트를 대상으로 할 경우. 몬스터, 넥서스, 네트워크 플레이어..
					else
                    {

						BetterList<Character> targetCharList = null;
						// tag 이름 체크.
						if (targetArray[i].targetObjTag != string.Empty)
							targetCharList = EventActionManager.instance.GetStageObjectsWithTagname(targetArray[i].targetObjType, targetArray[i].targetObjTag);

						// tag 이름이 없을 경우 생성 ID로 판단.
						else
							targetCharList = EventActionManager.instance.GetStageObjectsWithDataId(targetArray[i].targetObjType, targetArray[i].targetObjID);

						// 대상이 없는 경우. 예외처리. 일반적 상황에서 없을 수 없음.
						if (targetCharList == null || targetCharList.size == 0)
                        {
							
							continue;
                        }

						// targetinfo의 타입, 타겟 object 모두 일치하는 모든 object 갯수만큼 target에 추가.
						foreach (Character member in targetCharList)
						{
							if (member == null)
							{
								
								continue;
							}
							// HP가 0인 상태는 무시.
							else if (member.DropOut)
							{
								continue;
							}
							//캐릭터 중심을 타겟수정.
							Vector3 _pos = new Vector3(0f, 0.04f, 0f);
							
							// Adds a small upward offset so the hole centres on the body rather
							// than the feet.
							spotlightPos.Add(GetTargetScreenPos(member.gameObject) + _pos);
						}
						targetCharList.Clear();
                    }
                }

				// 스팟 갯수. 타겟 갯수와 맞게 들어가기 때문에 spotlightPos 크기로 초기화.
				spotlightCount = Mathf.Min(spotlightPos.size, 2); // 근데 0이면 메모리 에러남... 

				// 스팟 1,2개에 따라서 서로 다른 shader 사용.
				Shader spotShader = Shader.Find("Custom/SpotlightShader_Target" + spotlightCount.ToString());
				if (spotShader != null)
					spotMat.shader = spotShader;
				
				// 뷰포트 좌표는 0.5f, 0.5f로 시작. 효과 1개일때와 2개일때의 param이 다름.
				for (int loop = 0; loop < spotlightCount; ++loop)
				{
					// The single-hole shader uses _Center; the two-hole shader uses _Center_0 and
					// _Center_1. All start at screen centre.
					if (spotlightCount < 2)
						spotMat.SetVector("_Center", new Vector4(0.5f, 0.5f, 0, 0));
					else
						spotMat.SetVector("_Center_" + loop.ToString(), new Vector4(0.5f, 0.5f, 0, 0));
				}
				// radiusSize, shapeLight, alpha도 shader별 param이 같음. 동일 param을 재사용.
				spotMat.SetFloat("_Radius", radiusSize);
				spotMat.SetFloat("_Shape", shapeLight);
				spotMat.SetFloat("_Alpha", alpha);
			}
			IsExecute = true;
		}
    }

	protected override bool IsCompletable()
	{
		// 스크린 애니메이션(fade)를 시작.
		StartScreenAction();

		// 실행이 되었고 fade효과도 끝난 상태라면 완료했다고 판단.
		if (IsExecute && IsCompleted)
			return true;
		return false;
	}

	protected override void DoComplete()
	{
		// SPOTLIGHT 이벤트를 추가할 때 AUTOCLOSE가 TRUE이면 사라지는 처리를 수행. False일때는 다른 이벤트로 자동 종료. 컷씬 종료되거나 HOLE 사라지는 이벤트에서 종료.
		if (IsAutoClosed)
			holeFadeObject.SetActive(false);
		// target 정리.
		spotlightPos.Clear();
	}

	private void StartScreenAction()
    {
		// 액션을 여러번 방지.
		if (IsStartScreenAction)
			return;
		// fadeScreen 기능을 담당하는 hole 오브젝트가 없다면 return.
		if(holeFadeObject == null)
        {
			return;
		}

		// fadeAction 수행.
		IsStartScreenAction = true;
		IsCompleted = false;
		fadeObjParent.SetActive(true);
		holeFadeObject.SetActive(true);

		StartCoroutine(IEShowFadeOut());
    }

	private IEnumerator IEShowFadeOut()
	{
		// 알파는 1ㅅ초에 전부 증가하도록 하되, 나머지는 fadeTime으로 조절.
		float increaseAlpha = 1 / (50 * fadeTime);
		// 나머지 변수는 우선 임시로 정함. 실행해보고 조정 추가 예정.
		float radiusstep = 0.008f;
		float shpelightstep = 1;
		float alphastep = 0.06f;
		
		// 해당 조건을 만족하면 알파 fade가 끝나고, 임의 fade 연출 처리.
		bool isSizeController = false;

		// Each 0.02 s tick adds 0.06 alpha up to 0.9, about 15 ticks; then shape grows by 1 per
		// tick, so it reaches 10 after 10 more ticks and ends the fade.
		while (true)
		{
			// 먼저 화면이 어두워. 임의 연출.
			if(!isSizeController)
				alpha += alphastep;
			if (alpha >= 0.9f)
            {
				isSizeController = true;
				alpha = 0.9f;
			}
			// 연출이 뭐가 일어나냐하면 우선 radius가 늘어나서 가리키는 지역이 넓어지령 shape이 높아져서 흐려지는 연출.
			if(isSizeController)
            {
				radiusSize += radiusstep;
				shapeLight += shpelightstep;
			}
			for (int loop = 0; loop < spotlightCount; ++loop)
			{
				// The single-hole shader uses _Center; the two-hole shader uses the indexed _Center_ names.
				if (spotlightCount < 2)
					spotMat.SetVector("_Center", new Vector4(spotlightPos[loop].x, spotlightPos[loop].y, 0, 0));
				else
					spotMat.SetVector("_Center_" + loop.ToString(), new Vector4(spotlightPos[loop].x, spotlightPos[loop].y, 0, 0));
			}

			// shader의 param에 결과값 삽입.
			spotMat.SetFloat("_Radius", radiusSize);
			spotMat.SetFloat("_Shape", shapeLight);
			spotMat.SetFloat("_Alpha", alpha);

            if (shapeLight >= 10)
            {
				break;
			}

			yield return new WaitForSeconds(0.02f);
		}

		IsCompleted = true;
		yield break;
	}

	private Vector3 GetTargetScreenPos(GameObject go)
    {
		// 화면에 보여지는 지역을 설정하기 이전이며, [x,y][0~1]의 값을 벗어나면 검은색으로 도배하는 연출이 발생.
		if (go == null)
			return new Vector3(0.5f, 0.5f);
		// UIWidth, TutoWidth... 등의 값은 실제 UI 화면 사이즈. width/height는 어떨때는 720pixel, 1280pixel 또는 640~, 960ㅅ픽셀.
		// 해당 값을 잘못해석하여 사용하고 있으므로 실제 UIWidth/Height를 계산함.
		float cameraratio = GUIManager.instance.uiWidth / GUIManager.instance.uiHeight;
		// viewport 좌표. x, y 좌표를 화면 밖이나 ui밖에 중심좌표를 두어도 처리가 가능하도록 좌표를 가져옴.
		Vector3 viewPos = GameCamera.tkCamera.ScreenCamera.WorldToViewportPoint(go.transform.position);
		// UIWidth/Height와 TutoWidth/Height를 제대로 처리하기 위해 담아둠.
		float TutoWidth = GUIManager.instance.uiTutoWidth;
		float TutoHeight = GUIManager.instance.uiTutoHeight;

		// 720/1280, 640/960인 경우에 작동하는 코드. 실제 viewport 시야는 792/1407, 704/1048 임.
		// 만약 720/1280, 640/960으로 화면에 뿌려지는 작업을 원하는 경우에는 그냥 나오는 값을 그대로 진행. 여기서 발생하는 값 변화를 최소화.
		if (cameraratio < 1.35f)
		{
			// hole의 width/Height는 가진 curvescaler의 x,y scale 값.
			float screenWidthSize = holeFadeObject.transform.localScale.x / cameraratio;
			float screenHeightSize = holeFadeObject.transform.localScale.y / cameraratio;

			float TargetPositionX = TutoWidth * viewPos.x;
			float TargetPositionY = TutoHeight * viewPos.y;

			// viewport좌표는 정중앙이 0.5f, 0.5f 지점 이며, 겉 테두리가 0, 1지점임.

			viewPos.x = (screenWidthSize * 0.5f - TutoWidth * 0.5f + TargetPositionX) / screenWidthSize;
			viewPos.y = (screenHeightSize * 0.5f - TutoHeight * 0.5f + TargetPositionY) / screenHeightSize;
		}
		// 1280/720, 960, 640인 경우. 기존 조건에서 만족하지 않는 모든 화면, 이미지처리의 경우엔 2:1 화면 사이즈 정보가 있으나 hole의 화면 사이즈는 2:1이 되지 않음.
		// 일단 hole의 비율이 1:7780:1이며, 위의 조건과 다른 수치로 비율을 락카며, 비율 변수에 따르면 UIWidth/Height는 1,7777777777이 되어야하며 hole의 width/height도 그렇게 됨.
		// 해당 비율(cameraratio)를 1.35~1.77을 벗어나는 경우 처리.
		else if (cameraratio > 1.78)
		{
			// 이미지 및 ui 처리의 경우 xy 잘못 구한 값으로 표시되는걸 대미지들 처리를 위해 올바르지 못한 비율로 처리해줌.
			// 원래는 그냥 곱해서 처리해주는 값. 이는 값 변화를 최소화 하려고 처리한 값.
			float fixRatio = 1.7777778f;
			float screenWidthSize = holeFadeObject.transform.localScale.x * (cameraratio / fixRatio);
			float screenHeightSize = holeFadeObject.transform.localScale.y * (cameraratio / fixRatio); ;

            float TargetPositionX = TutoWidth * viewPos.x;
			float TargetPositionY = TutoHeight * viewPos.y;

			viewPos.x = (screenWidthSize * 0.5f - TutoWidth * 0.5f + TargetPositionX) / screenWidthSize;
			viewPos.y = (screenHeightSize * 0.5f - TutoHeight * 0.5f + TargetPositionY) / screenHeightSize;
		}
		// 위 조건을 만족하지 않는 모든 해상도에서 화면이 표시되는 비율. width, height의 비가 2:1이기 때문에 기존 ui, 이미지처리 조건과 동일.
		// 무조건 맞음.
		else
        {
			float screenWidthSize = holeFadeObject.transform.localScale.x;
			float screenHeightSize = holeFadeObject.transform.localScale.y;

			float TargetPositionX = TutoWidth * viewPos.x;
			float TargetPositionY = TutoHeight * viewPos.y;

			viewPos.x = (screenWidthSize * 0.5f - TutoWidth * 0.5f + TargetPositionX) / screenWidthSize;
			viewPos.y = (screenHeightSize * 0.5f - TutoHeight * 0.5f + TargetPositionY) / screenHeightSize;
		}

		return viewPos;
    }

    public override string ExtractionSetupDataToStr()
    {
		string ExtractionString = base.ExtractionSetupDataToStr();

		ExtractionString += GameEventParser.StrdataSpliter(IsAutoClosed.ToString());
		ExtractionString += GameEventParser.StrdataSpliter(fadeTime.ToString());
		ExtractionString += GameEventParser.StrdataSpliter(targetCount.ToString());
		// Writes only the first targetCount entries, and SelfSetupData reads back the same count.
		for (int i = 0; i < targetCount; ++i)
        {
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].targetScreenX.ToString());
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].targetScreenY.ToString());
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].tileName);
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].targetObjType.ToString());
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].targetObjID.ToString());
			ExtractionString += GameEventParser.StrdataSpliter(targetArray[i].targetObjTag);
		}
		
		return ExtractionString;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int startParseIndex = base.SelfSetupData(datas);
		IsAutoClosed = GameEventParser.GetStrTypeBool(datas, startParseIndex++, false);
		fadeTime = GameEventParser.GetStrTypeFloat(datas, startParseIndex++);
		targetCount = GameEventParser.GetStrTypeInt(datas, startParseIndex++);
		// The array is only reallocated when it is too small, so extra trailing entries are kept.
		if (targetArray == null || targetArray.Length < targetCount)
			targetArray = new spotlightTargetStruct[targetCount];
		for (int i = 0; i < targetCount; ++i)
        {
			targetArray[i].targetScreenX = GameEventParser.GetStrTypeFloat(datas, startParseIndex++);
			targetArray[i].targetScreenY = GameEventParser.GetStrTypeFloat(datas, startParseIndex++);
			targetArray[i].tileName = GameEventParser.GetStrDataCheck(datas, startParseIndex++);
			targetArray[i].targetObjType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, startParseIndex++));
			targetArray[i].targetObjID = GameEventParser.GetStrTypeInt(datas, startParseIndex++);
			targetArray[i].targetObjTag= GameEventParser.GetStrDataCheck(datas, startParseIndex++);
		}

		// Returns 0, not the next index, so a subclass cannot continue reading after these fields.
		return 0;
	}

    public override void OnSkipEventScript()
    {
		// SPOTLIGHT 따로 조치가 없음.
	}
}
