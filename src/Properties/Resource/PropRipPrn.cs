/*
 * Provides one lazily created PropRipPrn whose format version is copied once from the inherited
 * strFormatVersion when the object is built, then exposed read-only through propMyFormatVersion.
 */
using RenteLio.ComConst;


//---------------------------------------------------------
namespace RenteLio.Properties
{
	//---------------------------------------------------------
	public class PropRipPrn : AbPropResouece
	{
		//---------------------------------------------------------
		private string				strMyFormatVersion;

		private static PropRipPrn	iPropRipPrn = null;

		/// <summary>
		/// Private, so Instance is the only way to get an object; later changes to strFormatVersion
		/// are not seen by strMyFormatVersion, which keeps the value read here.
		/// </summary>
		private PropRipPrn()
		{
		    strMyFormatVersion = strFormatVersion;
 
			this.aprFormatVersion = strMyFormatVersion;
		}

		public static PropRipPrn Instance
		{
			get
			{
				if (iPropRipPrn == null) 
				{
					iPropRipPrn	= new PropRipPrn();
				}
				
				return iPropRipPrn;
			}
		}

		public string propMyFormatVersion
		{
			get{ return this.strMyFormatVersion; }
		}

	}
}
