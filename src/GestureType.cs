using UnityEngine;

/// <summary>
/// Values follow declaration order. CheckGesture maps each member to its own animator number, so
/// reordering changes serialized fields but not the animations.
/// </summary>
public enum GestureType //定义手势类型
{
	Normal,  // 空白

	Fist,  // 握拳
	StretchThumb,   // 拇指伸展
	StretchIndex,  // 食指伸展
	StretchMiddle,   // 中指伸展
	StretchRing,  // 无名指伸展
	StretchPinky,   // 小指伸展

	ThumbPalm,  // 拇指对掌
	
	ThumbIndex,   // 拇指对食指
	ThumbMiddle,  // 拇指对中指
	ThumbRing,   // 拇指对无名指
	ThumbPinky,    // 拇指对小指

	StretchIndexMiddle, // 食指中指伸展
	StretchInMidRing,  // 食指中指无名指伸展
	StretchMidRinPin,   // 中指无名指小指伸展
	StretchRingPinky,  // 无名指小指伸展
	StretchFourFingers,  // 四指伸展

	ThreeFingersGrab,  // 三指抓握
	FiveFingersGrab,   // 五指抓握
	CylindricalGrab,    // 柱状抓握
	SphericalGrab,    // 球状抓握

	NearJointsBending,  // 近端指间关节屈曲
	FarJointsBending,   // 远端指间关节屈曲
	FiveFingersAdduct,   // 五指并拢
	FourFingersAdduct,   // 四指并拢
	FiveFingersStretch,     // 五指外张

	NoGesture  // 无手势
}
