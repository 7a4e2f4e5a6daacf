/*
 * Event payloads that announce a GameObject being added or removed; Energy.killSelf publishes
 * RemoveMsg.
 */
using UnityEngine;

public class AddMsg{
  public GameObject Model { get; set; }
}

public class RemoveMsg{
  public GameObject Model { get; set; }
}
