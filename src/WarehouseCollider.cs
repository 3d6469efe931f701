/*
 * Warehouse trigger zone: while the player stays inside, it marks Warehouse as at the warehouse
 * and shows a prompt; on exit it undoes this and closes the warehouse.
 */
using UnityEngine;

public class WarehouseCollider : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// OnTriggerStay fires on each physics step the player stays inside, so the prompt text and
	/// scale are applied again and again.
	/// </summary>
	void OnTriggerStay (Collider collider)
	{
		if (collider.gameObject.CompareTag ("Player"))
		{
            Warehouse.Instance.IsWarehouse = true;
            //显示说话
            Home.Instance.PlayerSpeakText.text = SetUpController.instance.Chinese ? "要存点什么吗?" : "Do I have anything to deposit";
            Home.Instance.Information.localScale = new Vector3(1, 1, 1);
            if (!SetUpController.instance.Set)
            {
                Home.Instance.PlayerSpeakButton.SetActive(true);
            }
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.CompareTag("Player"))
        {
            Warehouse.Instance.IsWarehouse = false;
            Warehouse.Instance.CloseWarehouse();

            Home.Instance.Hide();
            // These labels match what CloseWarehouse has just set, since IsWarehouse was made
            // false before that call.
            if (SetUpController.instance.Chinese)
            {
                Warehouse.Instance.UseButton.text = "使用";
                Warehouse.Instance.DiscardButton.text = "丢弃";
            }
            else {
                Warehouse.Instance.UseButton.text = "Use";
                Warehouse.Instance.DiscardButton.text = "Discard";
            }
        }
    }
}
