/*
 * Shows one character portrait with an optional face overlay, a name label and an underline; the
 * scene dialogue panel uses one of these per speaker slot.
 */
using System;
using UnityEngine;

	//캐릭터 일러스트 출력 GUI 컴포넌트
	public class DialogIllustItem : MonoBehaviour
	{
		[SerializeField]
		private UISprite _uiSprite;
		
		[SerializeField]
		private UISprite uiFaceSprite;
		
		[SerializeField]
		private UILabel _uiName;
		
		[SerializeField]
		private UISprite _uiUnderLine;
		
		#region Field & Property
		
		private UISprite uiSprite
		{
			get { return _uiSprite; }
		}
		
		private UILabel uiName
		{
			get { return _uiName; }
		}

		private UISprite uiUnderLine
		{
			get { return _uiUnderLine; }
		}

		#endregion
		
		#region System
		
		private void Awake()
		{
		}
	   
		private void OnEnable()
		{
		}
		
		private void OnDisable()
		{
		}
		
		private void Start()
		{
		}
		
		private void OnDestroy()
		{
		}
		#endregion System
		
		public void ChangeIllust(string spriteName, string faceName, Vector3 facePosition, Color spriteColor)
		{
			// An empty or "-1" sprite hides only the portrait; the face, name and underline keep
			// their previous state.
			if (string.IsNullOrEmpty(spriteName) || spriteName.Equals("-1"))
			{
				uiSprite.gameObject.SetActive(false);
				return;
			}
			
			// Player icon atlases are tried first, then monster icon atlases.
			uiSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
			if (uiSprite.atlas == null)
				uiSprite.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.MonsterIcon, spriteName);
				
			uiSprite.spriteName = spriteName;
			uiSprite.MakePixelPerfect();
			
			// The face uses the body's atlas and is placed at facePosition.
			if (Global.IsValidValue(faceName) == true)
			{
				uiFaceSprite.atlas = uiSprite.atlas;
				uiFaceSprite.spriteName = faceName;
				uiFaceSprite.MakePixelPerfect();
				uiFaceSprite.transform.localPosition = facePosition;
				uiFaceSprite.gameObject.SetActive(true);
			}
			else
			{
				uiFaceSprite.gameObject.SetActive(false);
			}
			
			uiSprite.gameObject.SetActive(true);

			// Body and face receive the same tint.
			uiSprite.color = uiFaceSprite.color = spriteColor;
		}
		
		public void ChangeName(string name)
		{            
			// A name of "-1" shows as blank; name must not be null.
			uiName.text = name.Equals("-1") ? string.Empty : name;
		}

		public void ChangeColor(Color color)
		{
			uiUnderLine.color = color;
			uiName.color = color;
		}
	}
