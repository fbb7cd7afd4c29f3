
/*
 * Declares callback signatures for reporting an error message and for showing a row's detailed
 * view.
 */
namespace L4NDash
{
  public delegate void ShowErrorMessageHandeler(string Message);
  public delegate void ShowDetailedViewHandler(int RowIdx);
}
