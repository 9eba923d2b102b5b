// Stand-in for Siberix Report Writer's output format enumeration (only the value TechWriter uses).
namespace Siberix.Report
{
	public enum FileFormat
	{
		PDF
	}
}
