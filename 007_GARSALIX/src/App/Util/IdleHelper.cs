/*
 * Defines an empty helper class with only a no-argument constructor.
 */
using App.CharTables;
using System.Windows.Forms;
namespace App.Util
{
	internal class IdleHelper
	{

		public IdleHelper()
		{
		}
	}
}
