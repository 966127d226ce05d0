namespace RentaFen
{
	/// <summary>
	/// A component that ties itself to the nearest fitting ViewModel above it.
	/// </summary>
	public interface IBinding
	{
		ViewModel Bind(bool seekOnly = false);
	}
}
