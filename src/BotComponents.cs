using UnityEngine;

/// <summary>
/// The parts of one traffic car that BotManager switches on and off.
/// </summary>
public class BotComponents {
	public Transform botTransform;
	public Rigidbody botRigidbody;
	public BotController botController;

	public BotComponents(Transform _botTransform, Rigidbody _botRigidbody, BotController _botController) {
		botTransform = _botTransform;
		botRigidbody = _botRigidbody;
		botController = _botController;
	}
}
