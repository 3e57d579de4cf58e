using UnityEngine;

public class Platfoms_Colliders : MonoBehaviour {

// Use this for initialization
void Start () {

}

// Update is called once per frame
void Update () {

}

void OnTriggerEnter2D(Collider2D colliderObject) {
GetComponentInParent<Player_Platform_Control>().ChildTriggerEnter(colliderObject, gameObject);
}
}
