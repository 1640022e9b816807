/*
 * Exposes four static, lazily cached references to the Instance of each property class. The
 * private constructor keeps this holder class itself from being instantiated.
 */
using RenteLio.Properties;

namespace RenteLio.Properties {
	public class PropResource {
		private PropResource() {
		}

		private static PropCopyCat  _propCopyCat = null;
		private static PropRipPrn   _propRipPrn  = null;
		private static PropRipCut   _propRipCut  = null;
		private static PropResourceDef   _propResourceDef  = null;

        /// <summary>
        /// Each getter reads Instance on first access and returns the cached reference after that.
        /// If Instance returned null, it is fetched again on the next read.
        /// </summary>
        public static PropCopyCat propCopyCat {
			get {
				if (_propCopyCat == null) {
					_propCopyCat = PropCopyCat.Instance;
				}
				return _propCopyCat;
			}
		}
		public static PropRipPrn  propRipPrn  {
			get {
				if (_propRipPrn == null) {
					_propRipPrn = PropRipPrn.Instance;
				}
				return _propRipPrn;
			}
		}
		public static PropRipCut  propRipCut  {
			get {
				if (_propRipCut == null) {
					_propRipCut = PropRipCut.Instance;
				}
				return _propRipCut;
			}
		}
		public static PropResourceDef  propResourceDef  {
			get {
				if (_propResourceDef == null) {
					_propResourceDef = PropResourceDef.Instance;
				}
				return _propResourceDef;
			}
		}
	}
}
