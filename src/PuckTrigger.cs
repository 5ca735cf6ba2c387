/*
 * Trigger on one side of a puck that picks the animation frame when the ball or the ground touches
 * it, working with a paired trigger on the other side.
 */
using UnityEngine;
using Com.TorveNor.uChallenge.Collections;

public class PuckTrigger : MonoBehaviour
{

    public int frameToShow;
    public SimpleFrameAnimation anim;
    public GameObject otherSide;

    private void OnTriggerStay2D(Collider2D coll)
    {
     
        if(coll.tag.Equals("Football"))
        {
            // The lower trigger of the pair shows its own frame and draws the parent just above
            // the ball; the upper one shows its partner's frame.
            if (this.transform.position.y < otherSide.transform.position.y)
            {
                anim.ChangeFrameTo(frameToShow);
                this.transform.parent.GetComponent<SpriteRenderer>().sortingOrder = coll.gameObject.GetComponent<SpriteRenderer>().sortingOrder + 1;

            }
            else
            {
                anim.ChangeFrameTo(otherSide.GetComponent<PuckTrigger>().frameToShow);
            }

            // Runs on every physics step the ball stays inside, so the count keeps rising until
            // exit resets it to 0; while it is above 0, ground contact changes no frame.
            this.transform.parent.GetComponent<PuckAnimation>().pucksTouching++;
        }
        else if(coll.tag.Equals("Ground") && this.transform.parent.GetComponent<PuckAnimation>().pucksTouching == 0)
        {
            anim.ChangeFrameTo(frameToShow);
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag.Equals("Football"))
        {
            this.transform.parent.GetComponent<PuckAnimation>().pucksTouching = 0;
        }
    }
}
