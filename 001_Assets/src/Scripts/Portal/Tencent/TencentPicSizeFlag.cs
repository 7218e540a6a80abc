// 请求腾讯头像图片的尺寸
public enum TencentPicSizeFlag
{
	/// <summary>
	/// The values are set explicitly, so reordering the members keeps them at 0 and 1.
	/// </summary>
	SmallPic = 0,
	BicPic = 1,
}
