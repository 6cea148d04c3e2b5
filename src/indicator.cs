/*
 * Shows a UI marker over this object's screen position, labelled with its distance from the
 * player, while the object is rendered and over 20 units away. Otherwise, and while paused, the
 * marker is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class indicator : MonoBehaviour {

	Transform player;
	public GameObject Indicator;
	public GameObject ind;
	bool markerShown = true;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// The marker is parented under the UICONTROL-tagged object, not under this one.
		ind = Instantiate(Indicator, GameObject.FindGameObjectWithTag("UICONTROL").transform);
		if (GetComponent<Renderer>().isVisible)
			OnBecameVisible();
		else
			OnBecameInvisible();
	}
	void Update()
	{
		if (Time.timeScale == 0)
		{
			markerShown = false;
			ind.SetActive(false);
		}
	}
	void FixedUpdate () {
		int distance = (int)Vector3.Distance(transform.position, player.transform.position);
		if (distance>20)
		 {
			if (GetComponent<Renderer>().isVisible)
				OnBecameVisible();
			else
				OnBecameInvisible();
			if (markerShown)
			{
				ind.transform.position = Camera.main.WorldToScreenPoint(transform.position);
				// Distance is truncated first, so 23.7 becomes 23 and shows as 2300.
				ind.transform.GetChild(0).GetComponent<Text>().text = (distance * 100).ToString();
			}
		}
		else OnBecameInvisible();
	}

	void OnBecameVisible()
	{

		markerShown = true;
		ind.SetActive(true);
	}
	void OnBecameInvisible()
	{


		markerShown = false;
		try
		{
			ind.SetActive(false);
		}
		catch { }
		
	}
	void OnCollisionEnter()
	{
		// The marker lives outside this hierarchy, so it is destroyed separately.
		Destroy(ind);
		Destroy(gameObject);
	}
}
