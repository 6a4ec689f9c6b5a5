// Stand-in for the MAT plug-in's Windows Phone 8 namespace. Purchase.cs names the namespace but
// calls nothing in it; this one empty type only makes the namespace exist.
namespace MATWP8
{
	public static class Tracker
	{
	}
}
