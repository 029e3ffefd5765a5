/*
 * Declares a delegate type nested inside the frmGeo form class.
 */
using System.Windows.Forms;

namespace PeldaRix
{
  public partial class frmGeo : Form
  {
    /// <summary>
    /// Matches any method with no parameters and no return value.
    /// </summary>
    public delegate void BarDelegate();
  }
}
