/*
 * Keeps a curtain up until login: Start launches a coroutine that polls the user service each
 * frame and destroys the curtain's GameObject once IsLoggedIn turns true.
 */
using UnityEngine;
using RentaFen;

using Dice.Client;
using Dice.Client.Modules.Localization;

using System.Collections;
using System.Collections.Generic;

using TorneVik.Common;
using TorneVik.Client.Services;



namespace Dice.Client
{
	public class NotLoggedInCurtainViewModel : ViewModel
	{
		public NotLoggedInCurtainViewModel()
		{
			
		}
		
		protected override void Start()
		{
			base.Start();
			
			StartCoroutine(DismissOnLogin());
		}
		
		private IEnumerator DismissOnLogin()
		{
			UserService userService = CommonServiceFactory.GetService<UserService>();
			
			yield return new WaitWhile(() => { 
				return !userService.IsLoggedIn;
			});
			
			Destroy(base.gameObject);
		}
		
	}
}
