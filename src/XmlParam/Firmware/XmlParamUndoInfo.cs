namespace RenteLio.XmlParam.Firmware
{
  /// <summary>
  /// Undo情報Xmlパラメータ
  /// </summary>
  public class XmlParamUndoInfo : AbXmlParam
  {
  }
}
