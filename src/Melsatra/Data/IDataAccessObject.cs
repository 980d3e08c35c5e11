namespace Melsatra.Data
{
  /// <summary>
  /// Marks a row class that the data layer can insert, update and delete.
  /// </summary>
  public interface IDataAccessObject
  {
  }
}
