/*
 * Behaviour shared by every stag and rabbit, told apart by tag and name. Start caches the
 * NavMeshAgent and the parent level, sends agents toward one of two direction markers chosen by
 * name, and records the animation clip names. Bullets kill in one or two hits depending on the
 * tag. Each death raises the static deadCount, and at 7 the level-complete panel appears two
 * seconds later. In Level7, each death before that turns every child still named stag or rabbit
 * into an agent.
 */
using UnityEngine;
using System.Collections;

public class Stag : MonoBehaviour {

    public ArrayList animationList;
    
    private bool hitCheck;
    private static int deadCount;
    public GameObject levelCompleteDialog;
    public GameObject gameoverDialog;
    NavMeshAgent agent;
    GameObject level;
	// Use this for initialization
	void Start () {
        agent = gameObject.GetComponent<NavMeshAgent>();   
        level = transform.parent.gameObject;
        AgentStag(gameObject.name);
        hitCheck = false;
        animationList = new ArrayList();
        EnemyAnimations(gameObject);
        // Each non-agent animal resets the shared count in its Start, which also clears the
        // game-over flag.
        if(gameObject.tag != "agent" && gameObject.tag != "rabbitagent")
            SetDeadCount();

        // Clip 6 plays on agents only in levels named Level4 to Level8.
        if (gameObject.tag == "agent")
            if (level.name == "Level4" || level.name == "Level5" || level.name == "Level6" || level.name == "Level7" || level.name == "Level8")
            {
                gameObject.animation.Play(string.Empty + animationList[6]);
            }
	}

    void AgentStag(string objectName)
    {
        Transform targetTransform = null;

        // Names outside these lists get no destination. The stag and rabbit checks are separate
        // ifs, but a name can match only one group.
        if ((objectName == "StagAgent0") || (objectName == "StagAgent2") || (objectName == "StagAgent3") || (objectName == "StagAgent5"))
        {
            targetTransform = GameObject.Find("StagDirections0").transform;
            agent.SetDestination(targetTransform.position);
        }
        else if ((objectName == "StagAgent1") || (objectName == "StagAgent4") || (objectName == "StagAgent6"))
        {
            targetTransform = GameObject.Find("StagDirections1").transform;
            agent.SetDestination(targetTransform.position);
        }

        if ((objectName == "RabbitAgent0") || (objectName == "RabbitAgent2") || (objectName == "RabbitAgent4") || (objectName == "RabbitAgent6"))
        {
            targetTransform = GameObject.Find("StagDirections0").transform;
            agent.SetDestination(targetTransform.position);
        }
        else if ((objectName == "RabbitAgent1") || (objectName == "RabbitAgent3") || (objectName == "RabbitAgent5"))
        {
            targetTransform = GameObject.Find("StagDirections1").transform;
            agent.SetDestination(targetTransform.position);
        }
    }

    public void EnemyAnimations(GameObject character)
    {
        Animation animation = character.GetComponent<Animation>();
        foreach (AnimationState state in animation)
        {
            animationList.Add(state.name);
        }
    }

    public static void SetDeadCount()
    {
        deadCount = 0;
        StagDirectionDetector.isGameOver = false;
    }

    public static int GetDeadCount()
    {
        return deadCount;
    }

    /// <summary>
    /// Returns how many children the parent level has right now, which counts animals not yet
    /// destroyed.
    /// </summary>
    public int GetKilledStag()
    {
        return transform.parent.childCount;
    }
    /// <summary>
    /// Sniper bullets kill anything at once, and ordinary bullets kill agents and rabbits at once.
    /// A stag tagged "stag" needs a second hit that lands after its clip 1 hit reaction has
    /// finished; a hit during that clip is ignored.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "bullet" && gameObject.tag == "stag")  //Hit animals for first time
        {
            if (!hitCheck)
            {                                               
                GameObject BloodEffect = transform.FindChild("Blood1").gameObject;
                BloodEffect.SetActive(true);
                animation.CrossFade(string.Empty + animationList[1], 0.1f);
                Invoke("IdleAnim", 0.5f);               
                hitCheck = true;
            }
            else if (hitCheck && !animation.IsPlaying(string.Empty + animationList[1]))
            {                              
                DiyingProcess();
            }
        }
        else if (coll.gameObject.tag == "bullet" && (gameObject.tag == "agent" || gameObject.tag == "rabbit" || gameObject.tag == "rabbitagent"))
        {                                     
            DiyingProcess();
        }
        else if (coll.gameObject.tag == "snipperbullet")
        {                      
            DiyingProcess();
        }        
    }

    void DiyingProcess()
    {
        // Needs a child named Blood2 and a CharacterController. Cancelling IdleAnim stops a
        // pending idle crossfade from replacing the death clip 0.
        GameObject BloodEffect = transform.FindChild("Blood2").gameObject;
        BloodEffect.SetActive(true);
        deadCount++;
        CancelInvoke("IdleAnim");
        gameObject.GetComponent<CharacterController>().enabled = false;
        animation.CrossFade(string.Empty + animationList[0], 0.1f);
        Destroy(gameObject, 5.0f);
        if(gameObject.tag == "agent" || gameObject.tag== "rabbitagent")
            agent.Stop();
        // Renaming to "dead" keeps ConvertAnimalToAgent and the AgentStag name checks from
        // matching this body.
        gameObject.name = "dead";        

        // On the seventh death the game-over dialog is hidden and the Timer stopped. Two seconds
        // later the level-complete panel shows with the count.
        if (deadCount >= 7)
        {
            MakeGameOverDialogDisapper();
            Invoke("ShowLevleCompleteDialog", 2.0f);
        }
        else if(level.name == "Level7")
        {
            ConvertAnimalToAgent();
        }
    }

    /// <summary>
    /// Children are renamed by their index, so the child at index 2 becomes StagAgent2 or
    /// RabbitAgent2 and heads for StagDirections0. Indices above 6 match no AgentStag name and get
    /// no destination. The agent field is reassigned to each child before AgentStag reads it, and
    /// after the loop it holds the last child's NavMeshAgent.
    /// </summary>
    void ConvertAnimalToAgent()
    {
        for (int i = 0; i < level.transform.childCount; i++)
        {
            GameObject child = level.transform.GetChild(i).gameObject;
            if (child.name == "stag")
            {
                child.animation.CrossFade(string.Empty + child.GetComponent<Stag>().animationList[6], 0.1f);
                child.name = "StagAgent" + i;
                child.tag = "agent";
            }
            else if (child.name == "rabbit")
            {
                child.animation.CrossFade(string.Empty + child.GetComponent<Stag>().animationList[5], 0.1f);
                child.name = "RabbitAgent" + i;
                child.tag = "rabbitagent";
            }
       
            agent = child.GetComponent<NavMeshAgent>();
            AgentStag(child.name);
        }
       
    }

    void MakeGameOverDialogDisapper()
    {
        gameoverDialog.SetActive(false);
        // Needs a scene object named Timer with a Timer component.
        GameObject.Find("Timer").GetComponent<Timer>().shouldStop = true;
    }

    void ShowLevleCompleteDialog()
    {
        levelCompleteDialog.GetComponent<LevelCompleteDialog>().MakeDialogVisibleInvisble(true);
        levelCompleteDialog.GetComponent<LevelCompleteDialog>().ShowKilled();
    }

    void IdleAnim()
    {
        animation.CrossFade(string.Empty + animationList[4], 0.1f);
    }



}
