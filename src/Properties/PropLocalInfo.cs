/*
 * Stores one MAC address string, initially empty, through a read-write property.
 */
namespace RenteLio.Properties {
	public class PropLocalInfo {
		private string	_macAdd;

		public PropLocalInfo() {
			_macAdd = "";
		}

		public string propMacAdd { get { return _macAdd; }
									set { _macAdd = value; } }
	}
}
