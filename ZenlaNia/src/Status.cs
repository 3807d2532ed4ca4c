/*
 * Lists three states, where Default is 0, Changed 1 and Unsupported 2.
 */
using System.Windows.Forms;

namespace ZenlaNia
{
	enum Status
	{
		Default = 0,
		Changed,
		Unsupported
	}
}
