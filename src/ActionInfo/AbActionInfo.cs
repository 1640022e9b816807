/*
 * Empty public class with only a parameterless constructor and no members.
 */
namespace RenteLio.ActionInfo
{
	public class AbActionInfo
	{
		#region コンストラクタ
		public AbActionInfo()
		{
		}
		#endregion // コンストラクタ
	}
}
