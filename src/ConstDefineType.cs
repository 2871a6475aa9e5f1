/// <summary>
/// ConstDefinition rows the story scripts read.
/// </summary>
public enum ConstDefineType
{
	Xinshouzhankuangshangzhenyingxiong = 175,   // 新手战况上阵英雄 (hero ids, text column)
}
