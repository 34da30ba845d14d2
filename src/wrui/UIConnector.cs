/*
 * Declares an empty Unity component in the wrui namespace, with no members of its own.
 */
using UnityEngine;

namespace wrui
{
	public class UIConnector : MonoBehaviour {
	}
}
