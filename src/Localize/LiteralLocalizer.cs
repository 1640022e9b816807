namespace RenteLio.Localize
{
    /// <summary>
    /// Localizer of the literal texts (dialog titles). Its keys are looked up in the same
    /// localize file as the messages.
    /// </summary>
    public class LiteralLocalizer : MsgLocalizer
    {
    }
}
