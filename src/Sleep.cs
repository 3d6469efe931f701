/*
 * Bed trigger: when the player enters, the next stay event shows one prompt through Home and then
 * clears isok, so the prompt appears once per entry. Leaving clears Home.Sleep and hides the
 * prompt.
 */
using UnityEngine;

/// <summary>
/// 睡觉
/// </summary>
public class Sleep : MonoBehaviour {
	public bool isok;
	void Start() {

	}

	void Update() {

	}
	private void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			isok = true;
		}
	}
	private void OnTriggerStay(Collider collider)
	{
		if (isok)
		{
			if (collider.CompareTag("Player"))
			{

				//白天提示天亮了
				if (Home.Instance.Clock >= 8 && Home.Instance.Clock < 19)
				{
					Home.Instance.Sleep = true;
					Home.Instance.ShowSpeak(SetUpController.instance.Chinese?"天亮了!": "It is day!");
				}
				//晚上或已击杀僵尸时可以睡觉
				if (Home.Instance.Clock >= 00 && Home.Instance.Clock < 08 || Home.Instance.Clock >= 19 && Home.Instance.Clock < 24 || Home.Instance.HasKilledZomble == true)
				{
					Home.Instance.Sleep = true;
					Home.Instance.ShowSpeakAndButton(SetUpController.instance.Chinese ? "睡觉?" : "Sleep?");
				}
			}
			isok = false;
		}
	}
	private void OnTriggerExit(Collider collider)
	{
		if (collider.CompareTag("Player"))
		{
			Home.Instance.Sleep = false;
			Home.Instance.Hide();
		}
	}
}
