namespace RentaFen {
	/// <summary>
	/// A page of a PagedViewModel that can hold the pager on it.
	/// </summary>
	public interface IPage {
		bool CanNavigateToNextPage { get; }
		bool CanNavigateToPreviousPage { get; }
	}
}
