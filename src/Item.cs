/*
 * Handles the player walking into a pickup's trigger. It adds the item's id to the bag through
 * MyBag, shows a Chinese or English message on a shared label, plays a sound and removes the
 * pickup from the map. If PlayerPrefs already holds an "Item" or "WarehouseItem" key for this id,
 * it also tries to add one extra item, whose id depends on which group the picked id belongs to.
 * If the bag is full, the pickup stays in the scene and a full-bag message is shown instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item : MonoBehaviour
{

	/// <summary>
	/// Every Item assigns itself here in Start, so this refers to whichever Item started last.
	/// </summary>
	public static  Item instance;
	/// <summary>
	/// Used both as the WeaponController lookup key for display names and as the item id handed to
	/// MyBag.
	/// </summary>
	public int id;//编号
	//道具拾取提示
	UILabel ItemText;



	void Start()
    {
		instance = this;
		// Every pickup looks up the same child label under the SetUpController object, so
		// SetUpController.instance must exist before this Start runs.
		ItemText = SetUpController.instance.transform.Find("ItemText").GetComponent<UILabel>();
    }
	

    void OnTriggerEnter(Collider collider)
    {
		// The lookup runs for any collider, before the tag check; its Name and Ename fill the
		// messages below.
		WeaponController.Weapons weapon = WeaponController.Instance.GetObjectInfoById(id);
		if (collider.tag == "Player")
        {
			// A false result means the bag could not take the item, which leads to the else branch
			// and leaves the pickup untouched.
			if (MyBag.instance.SetItem(1, id, 1))
			{
				/**获得物品UI提示*/
				MyBag.instance.ItemTextStartTime = true;
				if (SetUpController.instance.Chinese )
				{
					ItemText.text = "获得 " + weapon.Name;
				}
				else
				{
					ItemText.text = "Get " + weapon.Ename;
				}
				
				// The sound plays only when the slider is above 0.05, uses the slider value as its
				// volume, and plays at the GameController position rather than at the pickup.
				if (SetUpController.instance.SoundSlider.value  > 0.05f)
				{
					AudioSource.PlayClipAtPoint(MyBag.instance.ItemAudio[3], GameController.Instance.transform.position, SetUpController.instance.SoundSlider.value);
				}

				//判断是否已经拥有该武器
				if (PlayerPrefs.HasKey("Item" + id) || PlayerPrefs.HasKey("WarehouseItem" + id))
				{
					// Each branch maps a set of ids to one extra id; for example, 3002 or 3007
					// adds 302, and ids outside every set add nothing extra. If adding the extra
					// item fails, the success message is overwritten with the full-bag variant,
					// but the weapon itself stays in the bag.
					if (id == 1001 || id == 1002 || id ==1005)
					{
						if (!MyBag.instance.SetItem(1,101,1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 1003 || id == 1004)
					{
						if (!MyBag.instance.SetItem(1, 102, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 2001 || id == 2002 || id == 4001 || id == 4002)
					{
						if (!MyBag.instance.SetItem(1, 401, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 3001 || id == 3003 || id == 3004 || id == 3005 || id == 3006)
					{
						if (!MyBag.instance.SetItem(1, 301, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 3002 || id == 3007)
					{
						if (!MyBag.instance.SetItem(1, 302, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 5001 || id == 5002)
					{
						if (!MyBag.instance.SetItem(1, 501, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 6001)
					{
						if (!MyBag.instance.SetItem(1, 601, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 7001 || id == 7002  || id == 7004)
					{
						if (!MyBag.instance.SetItem(1, 701, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}
					else if (id == 7003)
					{
						if (!MyBag.instance.SetItem(1, 702, 1))
						{
							MyBag.instance.ItemTextStartTime = true;
							if (SetUpController.instance.Chinese)
							{
								ItemText.text = "获得 " + weapon.Name + ",背包已满,无法获得弹夹";
							}
							else
							{
								ItemText.text = "Get " + weapon.Ename + ",But the backpack was full and could not get the cartridge";
							}
						}
					}

				}
				// This is written on every successful pickup, whichever branch above ran.
				PlayerPrefs.SetInt("NullItem", 0);
				// The pickup is dropped from the map controller's list before it is destroyed. The
				// parent must carry a Light component, or the next line throws before Destroy is
				// reached.
				ItemMapController.instance.ItemsGameObjects.Remove(this.gameObject);
				this.transform.parent.GetComponent<Light>().enabled = false;
				Destroy(this.gameObject);
			}
			else
			{
				MyBag.instance.ItemTextStartTime = true;
				// This sets the same timing flag as the success path, so MyBag handles how long
				// the message shows in both cases.
				ItemText.text = SetUpController.instance.Chinese ? "无法拾起,背包已满" : "I can't pick up because my backpack is full";
			}
		}

	}


}
