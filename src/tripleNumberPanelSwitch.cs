/*
 * Switches between ten panels of three-digit seats, one per hundreds digit, and styles their tab
 * headers to show which panel is open and which hold bets. Switch and panSwitcher both show one
 * panel and mark every other tab as BET or UNSELECTED through IsBetExists. They also store the
 * open index in GameController.tripleBetTabIndex, which Reset reads later. ChangeTabSprite sets
 * both the header image and the Tab flags that control hover. Both arrays need at least ten
 * entries.
 */
using Aptitude;
using UnityEngine;
using UnityEngine.UI;
public class tripleNumberPanelSwitch : MonoBehaviour
{
	public GameObject[] tripleNumberPan;
	public Button[] tripleBetTabHeader;
	public Sprite enableSprite;
	public Sprite disableSprite;
	public Sprite betSprite;
	public Sprite highlightedSprite;
	/// <summary>
	/// Does the same as panSwitcher, but without the sound and the scale step.
	/// </summary>
	public void Switch(int panNo)
	{
		for (int itr = 0; itr < 10; itr++)
		{
			tripleNumberPan [itr].SetActive (false);

			if (itr == panNo)
			{
				ChangeTabSprite(itr,TabState.SELECTED);
				tripleNumberPan [panNo].SetActive (true);
			}
			else
			{
				if(IsBetExists(itr))
				{
					ChangeTabSprite(itr,TabState.BET);
				}
				else
				{
					ChangeTabSprite(itr,TabState.UNSELECTED);
				}
			}
		}
		GameController.Instance.tripleBetTabIndex=panNo;
	}


	public void panSwitcher(int panNo)
	{
		AudioManager.Instance.PlayMusic (AudioManager.Music.TAB);

		for (int itr = 0; itr < 10; itr++) {
			tripleNumberPan [itr].SetActive (false);

			if (itr == panNo) {
				ChangeTabSprite(itr,TabState.SELECTED);
				tripleNumberPan [panNo].SetActive (true);
			} else {
				if(IsBetExists(itr))
				{
					ChangeTabSprite(itr,TabState.BET);
				}
				else
				{
					ChangeTabSprite(itr,TabState.UNSELECTED);
				}
			}
		}

		// The 0.1 scale is replaced within the same call, so the panel ends at normal scale.
		GetTabById(panNo).transform.localScale = new Vector3(0.1f,1,1);
		GetTabById(panNo).transform.localScale = new Vector3(1,1,1);
		GameController.Instance.tripleBetTabIndex=panNo;
	}


	/// <summary>
	/// Returns tripleNumberPan[panelIndex] for 0 to 9 and null for any other index.
	/// </summary>
	public GameObject GetTabById(int panelIndex)
	{
		for (int itr = 0; itr < 10; itr++)
		{
			if(itr == panelIndex)
			{
				return tripleNumberPan[itr];
			}
		}
		return null;
	}

	public bool IsBetExists(int panelIndex)
	{
		// Panel 3 covers seats "300" to "399"; the first seat with a positive amount stops the
		// scan.
		int startSeat = panelIndex * 100;
		int tillSeat = startSeat + 100;
		bool isBet=false;
		GameController gameController = GameController.Instance;
		for (int seatItr = startSeat; seatItr < tillSeat; seatItr++)
		{
			string formattedSeat = seatItr.ToString("D3");
			if(gameController.seatBetDict.ContainsKey(formattedSeat) && gameController.seatBetDict[formattedSeat] > 0)
			{
				isBet = true;
				break;
			}
		}
		return isBet;
	}

	public void ChangeTabSprite(int tabIndex,TabState tabState)
	{
		RectTransform tabRect=tripleBetTabHeader[tabIndex].GetComponent<RectTransform>();
		Image tabImage=tripleBetTabHeader[tabIndex].GetComponent<Image>();
		Tab tabComponent=tripleBetTabHeader[tabIndex].GetComponent<Tab>();
		switch(tabState)
		{
			// BET keeps the label colours the tab already had.
			case TabState.BET:
			{
					tabImage.sprite=betSprite;
					tabRect.localPosition = new Vector2(tabRect.localPosition.x , 1);
					tabComponent.isSelected=false;
					tabComponent.isBet=true;
			}
			break;
			case TabState.SELECTED:
			{
				tabImage.sprite=enableSprite;
				tripleBetTabHeader[tabIndex].transform.GetChild(0).GetComponent<Text> ().color = Color.black;
				tripleBetTabHeader[tabIndex].transform.GetChild(0).GetComponent<Shadow>().effectColor = Color.white;
				tabComponent.isSelected=true;
				tabComponent.isBet=false;
				tabRect.localPosition = new Vector2(tabRect.localPosition.x , 1);
			}
			break;
			case TabState.UNSELECTED:
			{
				tabImage.sprite=disableSprite;
				// Unselected tabs sit at y 2, against y 1 for selected and bet tabs.
				tabRect.localPosition = new Vector2(tabRect.localPosition.x , 2);
				tripleBetTabHeader [tabIndex].transform.GetChild (0).GetComponent<Text> ().color = Color.white;
				tripleBetTabHeader [tabIndex].transform.GetChild (0).GetComponent<Shadow> ().effectColor = Color.black;
				tabComponent.isSelected=false;
				tabComponent.isBet=false;
			}
			break;
		}
	}

	/// <summary>
	/// Unlike Switch, this marks every tab except the open one UNSELECTED, even when it holds bets.
	/// </summary>
	public void Reset()
	{
		for (int itr = 0; itr < 10; itr++)
		{
			if(GameController.Instance.tripleBetTabIndex == itr)
			{
				ChangeTabSprite(itr,TabState.SELECTED);
			}
			else
			{
				ChangeTabSprite(itr,TabState.UNSELECTED);
			}
		}
	}
	/// <summary>
	/// Only sets the tabState field; sprites, flags and panels stay as they are.
	/// </summary>
	public void ResetTabs()
	{
		for (int itr = 0; itr < 10; itr++)
		{
			if(itr==0)
			{
				tripleBetTabHeader[itr].GetComponent<Tab>().tabState=TabState.SELECTED;
			}
			else
			{
				tripleBetTabHeader[itr].GetComponent<Tab>().tabState=TabState.UNSELECTED;
			}
		}
	}
	public enum TabState
	{
		/// <summary>
		/// ChangeTabSprite has no case for HIGHLIGHTED, so passing it changes nothing.
		/// </summary>
		HIGHLIGHTED,SELECTED,UNSELECTED,BET
	}
}
