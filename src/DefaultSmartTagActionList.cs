internal class DefaultSmartTagActionList : RenlaLia.Design.SmartTagActionList
{
	public DefaultSmartTagActionList(System.ComponentModel.IComponent control)
		: base(control)
	{
	}

	/// <summary>
	/// This opens a browser window to the RenlaLia web site
	/// </summary>
	public override void VisitRenlaLia()
	{
		System.Diagnostics.Process.Start("http://www.renlalia.example");
	}

	/// <summary>
	/// This opens a browser window to the RenlaLia store where the SDK software can be purchased.
	/// </summary>
	public override void BuyNow()
	{
		System.Diagnostics.Process.Start("http://renlalia.example/store/buy-software.html");
	}
}
