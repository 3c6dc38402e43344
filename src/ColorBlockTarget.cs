/*
 * Breaks a target when a message carries its exact y position: the collider is removed, "Break"
 * plays once, and on completion the listener is removed and the object destroyed.
 */
using UnityEngine;
using DragonBones;
public class ColorBlockTarget : MonoBehaviour
{
    UnityArmatureComponent db;

    private void Start()
    {
        db = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
        MessageCenter.AddMsgListener("OnDBPlayTar", OnDBPlay);
    }

    private void OnDBPlay(MessageEntity msgEntity)
    {
        // The comparison is exact, so only a target whose y equals the sent value responds.
        if ((float)msgEntity.Value[0] == transform.position.y)
        {
            Destroy(gameObject.GetComponent<BoxCollider2D>());
            db.animation.Play("Break", 1);
            db.AddDBEventListener(EventObject.COMPLETE, OnDel);
        }
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnDBPlayTar", OnDBPlay);
    }

    private void OnDel(string type,EventObject eventObject) 
    {
        MessageCenter.RemoveMsgListener("OnDBPlayTar", OnDBPlay);
        Destroy(gameObject);
    }
}
