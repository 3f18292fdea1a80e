/// <summary>
/// Store prices, the quantity each purchase adds, and the text for the purchase confirmation and
/// shortage dialogs. Prices are long values and increases are int values. setNotEnoughBPDesc builds
/// the shortage message by inserting the given amount, with a carriage return and line feed before
/// the follow-up question.
/// </summary>
public class StoreConfigDO {

	public bool canBuy;
	public long boosterPrice = 1000;
	public long timeExtenstionPrice = 500;
	public long ammoAPrice = 2500;
	public long ammoBPrice = 1250;
	public long ammoCPrice = 2000;

	//how much to increase after buying
	public int boosterIncrease = 10;
	public int timeExtensionIncrease = 1;
	public int ammoAIncrease = 500;
	public int ammoBIncrease = 500;
	public int ammoCIncrease = 50;
	public long bloodPoints1000Price = 100;

	public string areYouSureTitle = "Confirmation";
	public string areYouSureDesc = "Are you sure you want to buy this Item?";

	public string notEnoughBPTitle = "Not Enough Bloodpoints";

	public StoreConfigDO ( ) { }

	public string setNotEnoughBPDesc (long val){
		return "You need " + val + " Blood Points to complete this purchase.\r\nDo you want to Buy Blood Points ?"; 
	}


}
