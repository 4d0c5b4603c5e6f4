/*
 * Shows a character prefab drawn at random from gameLibrary.friends in a ready window, rerolling
 * while it equals the other window's pick, and destroys the shown instance when disabled.
 */
using UnityEngine;

public class WindowReadyMP : MonoBehaviour {

  public multiplayer multiplayerController;
  public library gameLibrary;
  public GameObject friendParent;

  public int player;
  private GameObject currentFriend;



  public GameObject RandomFriend(GameObject otherWindowFriend) {


    GameObject friend = gameLibrary.friends[Random.Range(0, gameLibrary.friends.Length)];
    while(friend == otherWindowFriend){//Garante que nao venha o mesmo monstro nas duas janelas
      friend = gameLibrary.friends[Random.Range(0, gameLibrary.friends.Length)];
    }

    currentFriend = Instantiate(friend, friendParent.transform);
    currentFriend.GetComponent<Animator>().Play("characters-ready");

    // Returns the prefab, not the instance, so the result can be passed as otherWindowFriend to
    // the other window.
    return friend;

  }

  void OnDisable() {
    Destroy(currentFriend);
  }


}
