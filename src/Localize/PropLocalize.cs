/*
 * Hands out one shared LiteralLocalizer and one shared MsgLocalizer. Each is created on the first
 * read of its property and stored in its static field, so every later read from any caller returns
 * that same object.
 */
using System.Resources;


//---------------------------------------------------------
namespace RenteLio.Localize
{
	//---------------------------------------------------------
	// プロパティ値を提供する。
	//---------------------------------------------------------
	public class PropLocalize
	{
		//---------------------------------------------------------
		private static LiteralLocalizer iliteralLocalizer   = null;
        private static MsgLocalizer imsgLocalizer			= null;

		//---------------------------------------------------------
		public static LiteralLocalizer propLiteral
		{
			get{
				if(iliteralLocalizer == null)
				{
					iliteralLocalizer = new LiteralLocalizer();
				}

				return iliteralLocalizer;
			}
		}
        public static MsgLocalizer propMessage
		{
			get{
				if(imsgLocalizer == null)
				{
					imsgLocalizer = new MsgLocalizer();
				}

				return imsgLocalizer;
			}
		}
	}
}
