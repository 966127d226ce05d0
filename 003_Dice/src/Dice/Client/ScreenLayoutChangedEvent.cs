/*
 * Domain event carrying screen orientation, pixel size and physical diagonal; ToString prints the
 * diagonal to one decimal place.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class ScreenLayoutChangedEvent : IDomainEvent
	{
		public bool IsLandscape { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public float DiagonalInches { get; set; }

		public override string ToString()
		{
			return string.Format("[ScreenLayoutChangedEvent: IsLandscape={0}, Width={1}, Height={2}, DiagonalInches={3:n1}]", IsLandscape, Width, Height, DiagonalInches);
		}
	}
}
