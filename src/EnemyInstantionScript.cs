using UnityEngine;

public class EnemyInstantionScript : MonoBehaviour
{

	//prefab to be created
	public GameObject[] enemyPrefab;

	//special enemy prefab to be created on a specific spot
	public GameObject[] splEnemyPrefab;

	//the value that describes how may normal enemies are there to spawn
	//so that as to avoid the instantion of the special prefab
    public int randomEnemyLast;

	//the position at which the prefab should be created
	public Transform[] instantionPos;

	//describes how many enemies have to be created
	public int noOfEnemies;

	//describes if the special enemy has to be spawned
	public bool SplEnemySpot;

	//indicates which instantiation position is to be used 
	//for the special enemy
	public int splEnemyIndexNo;

	//indicates if the special enemy is created
	public bool splEnemyCreated;

	//makes the spawning enemy to activate on trigger enter
	private bool CreateEnemies;

	//desctribes how many enemies are spawned at particular time
	private int noOfCreatedEnmies;

	//checks if the spawning enemy is completed in the scene
	private bool executeOnlyOnce;
	private int lastEnemyIndex;
	private int spawnPosIndex;

	// Use this for initialization
	void Start ()
	{
		CreateEnemies=false;
		executeOnlyOnce=true;
		lastEnemyIndex=1000;
		spawnPosIndex = 0;
		noOfCreatedEnmies=0;
		splEnemyCreated = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CreateEnemies && noOfCreatedEnmies < noOfEnemies)
		{
			//if the scene requires to spawn the special enemy, then we spawn it only the last created enemy
			if(SplEnemySpot && !splEnemyCreated)
				{
					Instantiate(splEnemyPrefab[0],instantionPos[spawnPosIndex].position,Quaternion.identity);
					spawnPosIndex++;
					noOfCreatedEnmies++;
					splEnemyCreated = true;
				}
			//else we just spawn the normal enemy
			else
			{
				int random=Random.Range(0,randomEnemyLast);
				if(random != lastEnemyIndex || randomEnemyLast == 1)
				{
					Instantiate(enemyPrefab[random],instantionPos[spawnPosIndex].position,Quaternion.identity);
					lastEnemyIndex=random;
					spawnPosIndex++;
					noOfCreatedEnmies++;
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.CompareTag ("Player") && executeOnlyOnce)
		{
			CreateEnemies=true;
			executeOnlyOnce=false;
		}
	}
}
