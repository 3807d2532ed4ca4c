namespace ZenlaNia
{
	/// <summary>
	/// Summary description for Globals.
	/// </summary>
	public class Globals
	{
		public Globals()
		{
		}
		/// <summary>
		/// Application title used in displayed text.
		/// </summary>
		public static string AppName		  = "Corvane Config Manager";
	}
}
