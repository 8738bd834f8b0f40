/*
 * Drives the currency exchange panel. The pending amount and direction are kept in the PlayerPrefs
 * keys Exchange_Point and Exchange_Type, not in fields. Type 1 trades LVL points for DNA and
 * counts the amount in DNA, in steps of 1000; type 2 trades DNA for LVL and counts in LVL points,
 * one at a time. The step buttons change the amount, and updateExchMenuContent redraws the cost
 * and counters. exchangeMenuAccept checks the balance, moves both currencies, raises an event and
 * closes the panel, and opening or closing clears both keys.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class MI_StoreCurrencyExchange : MonoBehaviour
{
	private Player player;
	public TextMeshProUGUI txtCosts;
	/// <summary>
	/// Index 0 belongs to the DNA-to-LVL side and index 1 to the LVL-to-DNA side; both arrays need
	/// at least two entries.
	/// </summary>
	public GameObject[] ObjInActive;
	public Text[] TxtCount;

	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
		if (player == null)
		{
			Debug.LogError("Player not found!");
		}
	}

	public void exchangeLVLToDNA(int sign)
	{
		// Switching direction starts the amount again from 0, as it is counted in other units.
		if (PlayerPrefs.GetInt("Exchange_Type") != 1) PlayerPrefs.DeleteKey("Exchange_Point");
		PlayerPrefs.SetInt("Exchange_Type", 1);
		// A sign of 0 lowers the amount and any other value raises it.
		if (sign == 0)
		{
			PlayerPrefs.SetInt("Exchange_Point", PlayerPrefs.GetInt("Exchange_Point") - 1000);
		}
		else
		{
			PlayerPrefs.SetInt("Exchange_Point", PlayerPrefs.GetInt("Exchange_Point") + 1000);
		}

		// An amount never goes below 0, so pressing minus at 0 leaves it at 0.
		if (PlayerPrefs.GetInt("Exchange_Point") < 0)
		{
			PlayerPrefs.SetInt("Exchange_Point", 0);
		}

		updateExchMenuContent();
	}

	public void exchangeDNAToLVL(int sign)
	{
		if (PlayerPrefs.GetInt("Exchange_Type") != 2) PlayerPrefs.DeleteKey("Exchange_Point");
		PlayerPrefs.SetInt("Exchange_Type", 2);
		if (sign == 0)
		{
			PlayerPrefs.SetInt("Exchange_Point", PlayerPrefs.GetInt("Exchange_Point") - 1);
		}
		else
		{
			PlayerPrefs.SetInt("Exchange_Point", PlayerPrefs.GetInt("Exchange_Point") + 1);
		}

		if (PlayerPrefs.GetInt("Exchange_Point") < 0)
		{
			PlayerPrefs.SetInt("Exchange_Point", 0);
		}

		updateExchMenuContent();
	}

	private int getCostExch(int type, int count)
	{
		if (type == 1) //LVL to DNA
		{
			// Integer division drops the remainder: at a rate of 300, 1000 DNA would cost 3 LVL
			// points.
			return count / GameConstants.CurrencyExchangeLVLToDNA;
		}
		else if (type == 2) //DNA to LVL
		{
			return GameConstants.CurrencyExchangeDNAToLVL * count;
		}

		// With no direction chosen (type 0) the cost is 0.
		return 0;
	}

	public void openExchangeMenu()
	{
		MI_Menu.Link.Store.HideStoreMonster();
		gameObject.SetActive(true);
		PlayerPrefs.DeleteKey("Exchange_Point");
		PlayerPrefs.DeleteKey("Exchange_Type");
		updateExchMenuContent();
	}

	public void exchangeMenuAccept()
	{
		// The cost is worked out again from PlayerPrefs on each use. With type 0 neither branch
		// runs and the panel just closes.
		if (PlayerPrefs.GetInt("Exchange_Type") == 1)  //LVL to DNA
		{
			if (player.PlayerData.GetPlayerLVLPoints() >= getCostExch(1, PlayerPrefs.GetInt("Exchange_Point")))
			{
				player.PlayerData.SetPlayerLVLPoints(player.PlayerData.GetPlayerLVLPoints() - getCostExch(1, PlayerPrefs.GetInt("Exchange_Point")));
				player.PlayerData.AddPlayerDNA(PlayerPrefs.GetInt("Exchange_Point"));

				// Send curr exchange event
				DelegatesManager.OnPlayerExchangeCurrency(PlayerPrefs.GetInt("Exchange_Point"), getCostExch(1, PlayerPrefs.GetInt("Exchange_Point")));
			}
			else
			{
				// The early return keeps the panel open with the pending amount. The second
				// argument is 1 for an LVL shortfall and 0 for a DNA shortfall.
				MI_Menu.Link.Store.ShowNoEnoughMenu(getCostExch(1, PlayerPrefs.GetInt("Exchange_Point")), 1);
				return;
			}
		}
		else if (PlayerPrefs.GetInt("Exchange_Type") == 2) //DNA to LVL
		{
			if (player.PlayerData.GetPlayerDNA() >= getCostExch(2, PlayerPrefs.GetInt("Exchange_Point")))
			{
				player.PlayerData.SetPlayerDNA(player.PlayerData.GetPlayerDNA() - getCostExch(2, PlayerPrefs.GetInt("Exchange_Point")));
				player.PlayerData.AddLVLPoints(PlayerPrefs.GetInt("Exchange_Point"));

				// Send curr exchange event
				DelegatesManager.OnPlayerExchangeCurrency(getCostExch(2, PlayerPrefs.GetInt("Exchange_Point")), PlayerPrefs.GetInt("Exchange_Point"));
			}
			else
			{
				// Shop_BuyType is set to 3 only for a DNA shortfall, before the shortage menu
				// opens.
				PlayerPrefs.SetInt("Shop_BuyType", 3);
				MI_Menu.Link.Store.ShowNoEnoughMenu(getCostExch(2, PlayerPrefs.GetInt("Exchange_Point")), 0);
				return;
			}
		}
		exchangeMenuCancel();
	}

	public void exchangeMenuCancel()
	{
		MI_Menu.Link.Store.ShowStoreMonster();
		gameObject.SetActive(false);
		PlayerPrefs.DeleteKey("Exchange_Point");
		PlayerPrefs.DeleteKey("Exchange_Type");
	}

	public void updateExchMenuContent()
	{
		string curr_icon;
		// Type 1 shows the LVL icon; types 0 and 2 show the DNA icon.
		if (PlayerPrefs.GetInt("Exchange_Type") - 1 == 0)
		{
			curr_icon = "LVLIcon";
		}
		else
		{
			curr_icon = "DNAIcon";
		}
		txtCosts.text = "It costs: " + getCostExch(PlayerPrefs.GetInt("Exchange_Type"), PlayerPrefs.GetInt("Exchange_Point")) + " <sprite name=" + curr_icon + ">";
		if (PlayerPrefs.GetInt("Exchange_Type") == 1)   //LVL to DNA
		{
			TxtCount[0].text = string.Empty + PlayerPrefs.GetInt("Exchange_Point");
			ObjInActive[1].SetActive(true);
		}
		else if (PlayerPrefs.GetInt("Exchange_Type") == 2)  //DNA to LVL
		{
			TxtCount[1].text = string.Empty + PlayerPrefs.GetInt("Exchange_Point");
			ObjInActive[0].SetActive(true);
		}
		else
		{
			TxtCount[0].text = "0";
			TxtCount[1].text = "0";
			ObjInActive[0].SetActive(false);
			ObjInActive[1].SetActive(false);
		}

		// An amount of 0 hides both objects whatever the direction.
		if (PlayerPrefs.GetInt("Exchange_Point") == 0)
		{
			ObjInActive[0].SetActive(false);
			ObjInActive[1].SetActive(false);
		}
	}
}
