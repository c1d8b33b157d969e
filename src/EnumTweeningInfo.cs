using UnityEngine;

public enum TweenID
{
	/// <summary>
	/// None is -1, so default(TweenID) is 0, which names no member. Each block starts at a pinned
	/// number and counts up. For example, StageTurnStart4 is 108 and StageDestinationMark is 127,
	/// so a block can grow only until the next pinned start (109 to 110, 128 to 130).
	/// </summary>
	None = -1,
	//------------------------------
	StageStartEnter = 101,
	StageStartEnterComplete,
	StageMenuButton,
	StageGoldBar,
	StageTurnStart1,
	StageTurnStart2,
	StageTurnStart3,
	StageTurnStart4,
	StageDialogueLeft = 111,
	StageDialogueRight,
	StageTurnActionButton = 120,
	StageActionButtonSkill0,
	StageActionButtonSkill1,
	StageActionButtonSkill2,
	StageActionButtonMove,
	StageActionButtonEnd,
	StageActionSkillInfo,
	StageDestinationMark,
	// from PartyPlay
	StageCoopLightScale = 131,
	StageCoopLightRotaionAndIllust,
	StageCoopBackMove,
	StageCoopLeave,
}

//[네이밍 방법 통일] TypeTo, TypeAdd, TypeShake, TypePunch
public enum TweeningType
{
	/// <summary>
	/// Values count up implicitly from 0 to 17, so inserting a member shifts the number of every
	/// member after it.
	/// </summary>
	MoveTo = 0,		// 절대 위치로 Move하는 Tween
	MoveToCenter,	// 화면의 중앙으로 Move하는 Tween
	MoveAdd,		// 상대 위치로 Move하는 Tween
	RotateTo,		// 절대 회전값으로 Tween하는 Tween
	RotateAdd,		// 상대 회전값으로 Tween하는 Tween
	ScaleTo,		// 절대 크기로 Scale하는 Tween
	ScaleAdd,		// 상대 크기로 Scale하는 Tween
	PunchPosition,		// 주어진 값 만큼 위치를 이동시켰다가 되돌아 오는 Tween
	PunchRotation,		// 주어진 값 만큼 회전을 시켰다가 되돌아 오는 Tween
	PunchScale,		// 주어진 값 만큼 크기를 변경시켰다가 되돌아 오는 Tween
	ShakePosition,		// 주어진 값 만큼 위치를 이동시키면서 떨리는 Tween
	ShakeRotation,		// 주어진 값 만큼 회전을 시키면서 떨리는 Tween
	ShakeScale,		// 주어진 값 만큼 크기를 변경시키면서 떨리는 Tween
	LookTo,		// 절대 좌표를 타겟으로 LookAt한 Tween
	ColorTo,		// 절대 색으로 변환하는 Tween
	FadeTo,		// 절대 알파값으로 Fading하는 Tween
	CameraFadeTo,         // 카메라의 시점을 페이드
	CameraOrthoSize,      //카메라 크기 트윈
}
