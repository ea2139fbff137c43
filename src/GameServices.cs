/*
 * A component with no behaviour beyond an empty public parameterless constructor.
 */
using UnityEngine;

public class GameServices : MonoBehaviour{

	public GameServices()
	{}
}
