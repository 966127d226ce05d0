using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// PagedViewModel extends ViewModel to add support for paging.  When the _CurrentPage_ of the
	/// PagedViewModel is changed, it sends the request to the current page to transition out.
	/// </summary>
	public class PagedViewModel : ViewModel, IPage
	{
		public ViewModel[] pages;
		
		private Segue defaultSegue;
		
		private int currentPageIndex;
		
		protected override void Start()
		{
			base.Start();

			// This Segue is used for every page change; without one, a WipeSegue is added.
			defaultSegue = GetComponent<Segue>();
			if (defaultSegue == null)
            {
				defaultSegue = gameObject.AddComponent<WipeSegue>();
            }

			//If there are no pages specified for this paged view model, we should check to see if
			//there are viewmodels in the direct hierarchy.
			if(pages == null || pages.Length == 0)
			{
				// Only direct children count, in sibling order; deeper view models are ignored.
				var childPagesList = new List<ViewModel>();
				for (int i = 0; i < transform.childCount; ++i)
				{
					var childViewModel = transform.GetChild(i).GetComponent<ViewModel>();
					if (childViewModel != null)
						childPagesList.Add(childViewModel);
				}
				pages = childPagesList.ToArray();
			}

			currentPageIndex = 0;
			
			//If there are pages, display the first one
			if (pages.Length > 0)
			{
				pages[0].gameObject.SetActive(true);

				//Disable inactive pages
				for(int i=1;i<pages.Length;i++)
					pages[i].gameObject.SetActive(false);
				
				foreach (var page in pages) {
					var viewModelPage = page as IPage;
					if (viewModelPage != null) {
						// A flag change on any page re-raises the pager's flag, with the value
						// computed from the current page.
						page.AddOnPropertyChangedListener((name, newVal)=>{
							if(name == "CanNavigateToNextPage"){
								RaisePropertyChanged("CanNavigateToNextPage", CanNavigateToNextPage);
							}else if(name == "CanNavigateToPreviousPage"){
								RaisePropertyChanged("CanNavigateToPreviousPage", CanNavigateToPreviousPage);
							}
						});
					}
				}
			}
		}

		public void TransitionToPage(int index)
		{
			if(index < 0 || index > (pages.Length-1)){
				Debug.LogError("Invalid index for TransitionToPage - requested index " + index + " but must be between 0 and " + (pages.Length-1));
				return;
			}
			TransitionToPage(pages[index]);
		}

		public void TransitionToPage(ViewModel to) {
			var idx = FindPageIndex(to);
			if (idx < 0) {
				Debug.LogWarning("Attempt to transition to a page that isn't contained in this PagedViewModel!", this);
				return;
			}

			// Being already on the target does nothing. The current page commits before its segue;
			// with no current page, the target is simply shown.
			var currentPage = CurrentPage as ViewModel;
			if (to != currentPage)
			{
				if (currentPage != null) {
					currentPage.CommitChanges();
					currentPage.TransitionTo(defaultSegue, to);
				}
				else {
					to.Transition(defaultSegue);
				}
				currentPageIndex = idx;
				HandleCurrentPageChanged();
			}
		}

		private IEnumerator TransitionToNextPageAsync()
		{
			var currentPage = CurrentPage;

			//Commit changes (in case being on the current page is a condition for
			//being able to transition to the next
			yield return StartCoroutine(currentPage.CommitChanges());

			// See if this allows us to advance to the next page
			var isAllowed = true;
			var pageIFace = currentPage as IPage;
			if (pageIFace != null)
				isAllowed = pageIFace.CanNavigateToNextPage;

			if (isAllowed)
			{
				// At the last page the index is bumped, then clamped back. With 3 pages, 2 becomes
				// 3, then 2 again; there is no transition, but the flags are still raised.
				var nextIndex = ++currentPageIndex;
				if (nextIndex > pages.Length - 1)
					currentPageIndex = pages.Length - 1;
				else
					currentPage.TransitionTo(defaultSegue, pages[currentPageIndex]);

				HandleCurrentPageChanged();
			}
		}

		private IEnumerator TransitionToPreviousPageAsync()
		{
			var currentPage = CurrentPage;

			//Commit changes (in case being on the current page is a condition for
			//being able to transition to the previous
			yield return StartCoroutine(currentPage.CommitChanges());

			// See if this allows us to go back to the previous page
			var isAllowed = true;
			var pageIFace = currentPage as IPage;
			if (pageIFace != null)
				isAllowed = pageIFace.CanNavigateToPreviousPage;

			if (isAllowed)
			{
				// At the first page, -1 is clamped back to 0 the same way.
				var nextIndex = --currentPageIndex;
				if (nextIndex < 0)
					currentPageIndex = 0;
				else
					currentPage.TransitionTo(defaultSegue, pages[currentPageIndex]);

				HandleCurrentPageChanged();
			}
		}

		public void TransitionToNextPage()
		{
			StartCoroutine(TransitionToNextPageAsync());
		}

		public void TransitionToPreviousPage()
		{
			StartCoroutine(TransitionToPreviousPageAsync());
		}

		public ViewModel CurrentPage {
			get {
				ViewModel val = null;
				if (currentPageIndex >= 0 && currentPageIndex < pages.Length)
					val = pages[currentPageIndex];
				return val;
			}
		}
		
		public bool CanNavigateToNextPage
		{
			get
			{
				// Pages that do not implement IPage never block navigation.
				var canGo = true;
				var pageIFace = CurrentPage as IPage;
				if (pageIFace != null) canGo = pageIFace.CanNavigateToNextPage;
				return canGo;
			}
		}

		public bool CanNavigateToPreviousPage
		{
			get
			{
				var canGo = true;
				var pageIFace = CurrentPage as IPage;
				if (pageIFace != null) canGo = pageIFace.CanNavigateToPreviousPage;
				return canGo;
			}
		}

		public bool IsAtEnd
		{
			// With no pages, IsAtEnd is false and IsAtStart is true.
			get { return currentPageIndex == pages.Length - 1; }
		}

		public bool IsAtStart
		{
			get { return currentPageIndex == 0; }
		}

		private int FindPageIndex(ViewModel page) {
			var index = -1;
			for (var i = 0; i < pages.Length; i++)
			{
				if(pages[i] == page)
				{
					index = i;
					break;
				}
			}
			return index;
		}

		void HandleCurrentPageChanged()
		{
			// Raises all four even when the index did not move, so bindings always resync.
			RaisePropertyChanged("CanNavigateToNextPage", CanNavigateToNextPage);
			RaisePropertyChanged("CanNavigateToPreviousPage", CanNavigateToPreviousPage);

			RaisePropertyChanged("IsAtEnd", IsAtEnd);
			RaisePropertyChanged("IsAtStart", IsAtStart);
		}
	}
}
