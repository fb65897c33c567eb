/*
 * Wires six handlers to an EventManager singleton by string name and type arguments, then fires
 * them to demonstrate the pattern. Start registers them, each X key press fires all six in order,
 * and OnDisable removes them. Each ExecuteEvent call uses the same name and type arguments as its
 * RegisterEvent, with a TestA instance as the one custom payload.
 */
using UnityEngine;

internal class TestA
{
	public int aa;
	public float bb;

	public TestA(int _aa, float _bb)
	{
		aa = _aa;
		bb = _bb;
	}
}

public class EveTest : MonoBehaviour {

	void Start()
	{
		EventManager.Instance.RegisterEvent("AA", AACall);
		EventManager.Instance.RegisterEvent<int, float, string>("AA1", AA1Call);
		EventManager.Instance.RegisterEvent<float>("AA2", AA2Call);
		EventManager.Instance.RegisterEvent<bool>("AA3", AA3Call);
		EventManager.Instance.RegisterEvent<string>("AA4", AA4Call);
		EventManager.Instance.RegisterEvent<TestA>("gg", AABB);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.X) == true)
		{
			EventManager.Instance.ExecuteEvent("AA");
			EventManager.Instance.ExecuteEvent<int, float, string>("AA1", 55, 2.55f, "xx");
			EventManager.Instance.ExecuteEvent<float>("AA2", 32.55f);
			EventManager.Instance.ExecuteEvent<bool>("AA3", false);
			EventManager.Instance.ExecuteEvent<string>("AA4", "Lormetix");
			EventManager.Instance.ExecuteEvent<TestA>("gg", new TestA(22, 2.66f));
		}
	}

	void AACall()
	{
		Debug.Log("AACall");
	}

	void AA1Call(int aa, float bb, string cc)
	{
		// The string comes first, so evaluation runs left to right as string concatenation, never
		// numeric addition: 55, 2.55f and "xx" log as "AA1Call 552.55xx" with no separators.
		Debug.Log("AA1Call " + aa + bb + cc);
	}

	void AA2Call(float bb)
	{
		Debug.Log("AA2Call " + bb);
	}

	void AA3Call(bool cc)
	{
		Debug.Log("AA3Call " + cc);
	}

	void AA4Call(string dd)
	{
		Debug.Log("AA4Call " + dd);
	}

	void AABB(TestA obj)
	{
		Debug.Log(obj.aa + " " + obj.bb);
	}

	void OnDisable()
	{
		// Passes the same method groups used in Start, so these calls pair with those
		// registrations.
		EventManager.Instance.UnregisterEvent("AA", AACall);
		EventManager.Instance.UnregisterEvent<int, float, string>("AA1", AA1Call);
		EventManager.Instance.UnregisterEvent<float>("AA2", AA2Call);
		EventManager.Instance.UnregisterEvent<bool>("AA3", AA3Call);
		EventManager.Instance.UnregisterEvent<string>("AA4", AA4Call);
		EventManager.Instance.UnregisterEvent<TestA>("gg", AABB);
	}
}
