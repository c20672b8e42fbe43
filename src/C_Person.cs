/*
 * Drives a character's Animator by turning C_Enums.Action values into named animator parameters.
 * The Animator is looked up again on every use, either on the first child or on the object itself
 * depending on id_anim. Each call to f_Animation touches only the one parameter for its action, so
 * earlier states stay set until a later call switches them off.
 */
using UnityEngine;

public class C_Person : MonoBehaviour {
    /// <summary>
    /// Chooses where the Animator lives: 0 means the first child, and any other value means this
    /// object.
    /// </summary>
    public int id_anim;
	public AudioSource Audio
	{
		get{return GetComponent<AudioSource>();}
	}
    
	public Animator Animation
	{
        // GetChild(0) throws when the object has no children, so id_anim 0 needs at least one
        // child carrying the Animator.
        get { if (id_anim == 0) {return transform.GetChild(0).GetComponent<Animator>(); } else { return transform.GetComponent<Animator>(); } }
	}
    /// <summary>
    /// Has the same effect as f_Animation(C_Enums.Action.Run, true).
    /// </summary>
    public void f_PeppaRun()
    {
        Animation.SetBool("run", true);
    }

	/// <summary>
	/// Sets the animator parameter tied to the action to the value of enabled. Actions with no case
	/// here are ignored. Some parameter names differ from the action name: Walk drives "go" and
	/// Down drives "go_down".
	/// </summary>
	public void f_Animation(C_Enums.Action action, bool enabled)
	{
		switch (action) 
		{
		case C_Enums.Action.Idle:
			if(enabled)
			{
                                                        Animation.SetBool ("idle", true);
						
            
        } else
            {
                Animation.SetBool ("idle", false);
            }
		
	break;
		case C_Enums.Action.Jump:
			if(enabled)
			{
				Animation.SetBool ("jump", true);
			}
			else
			{
				Animation.SetBool ("jump", false);
			}
				
				break;
		case C_Enums.Action.Run:
			if(enabled)
			{
				Animation.SetBool ("run", true);
			}
			else
			{
				Animation.SetBool ("run", false);
			}
         
            break;
            case C_Enums.Action.Down:
                if (enabled)
                {
                    Animation.SetBool("go_down", true);

                }
                else
                {
                    Animation.SetBool("go_down", false);
                }

                break;
            case C_Enums.Action.Joy:
                if (enabled)
                {
                    Animation.SetBool("joy", true);
                }
                else
                {
                    Animation.SetBool("joy", false);
                }

                break;
            case C_Enums.Action.Talk:
				if(enabled)
				{
					Animation.SetBool ("talk", true);
				}
				else
				{
					Animation.SetBool ("talk", false);
				}
				break;
		case C_Enums.Action.Walk:
			if(enabled)
			{
				Animation.SetBool ("go", true);
			}
			else
			{
				Animation.SetBool ("go", false);
			}
			
			break;
		case C_Enums.Action.Stay:
			if(enabled)
			{
				Animation.SetBool ("stay", true);
			}
			else
			{
				Animation.SetBool ("stay", false);
			}
			break;
		case C_Enums.Action.Waving:
			if(enabled)
			{
                                                                                // Random.Range with int arguments excludes the upper
                                                                                // bound, so it returns 0 or 1, and the waving
                                                                                // variant is 1 or 2 with even odds.
                                                                                if (Random.Range(0, 2) == 0)
				Animation.SetInteger ("waving",1);
                                                                                else
                                                                                Animation.SetInteger ("waving", 2);
			}
			else
			{
				// Waving is an integer parameter, and 0 is the value that turns it off.
				Animation.SetInteger ("waving", 0);
			}
			break;

            case C_Enums.Action.Sit:
                if (enabled)
                {
                    Animation.SetBool("sit", true);
                }
                else
                {
                    Animation.SetBool("sit", false);
                }
                break;

                case C_Enums.Action.SitTalk:
                if (enabled)
                {
                    Animation.SetBool("sit_talk", true);
                }
                else
                {
                    Animation.SetBool("sit_talk", false);
                }
                break;
		
		}
	}
}
