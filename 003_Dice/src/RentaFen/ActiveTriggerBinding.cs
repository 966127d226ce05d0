namespace RentaFen
{
	/// <summary>
	/// Activates its GameObject when its trigger is raised.
	/// </summary>
	public class ActiveTriggerBinding : TriggerBinding
	{
		protected override void OnTriggerRaised(object data)
		{
			gameObject.SetActive(true);
		}
	}
}
