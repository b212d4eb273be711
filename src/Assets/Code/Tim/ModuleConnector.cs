/*
 * Marks a connector on a module with one of five connector types.
 */
using UnityEngine;

public class ModuleConnector : MonoBehaviour {
	
	public enum ConnectorType { A, B, C, D, E };
	public ConnectorType type;
	
}
