/*
 * Fills one road piece with its extras: coins at fixed slots, a weighted-random power-up or a
 * treasure box at the skill anchor, and an optional letter. Coins, power-ups and boxes come from
 * ObjectPool, and OnDisable hands them back. While the piece is enabled it is subscribed to
 * ObjectPool.bridgeDelegate, so its bridge follows the shared setting.
 */
using UnityEngine;

public class ObjectUtil : MonoBehaviour
{
	public GameObject coin;
	public GameObject other;
	public GameObject skill;
	public GameObject bridge;
	public GameObject letter;
	private GameObject letterObj;
	public float shiftWidth;
	private Transform[] coinLocs;
	
	private int coinCount;
	
	void Awake()
	{
		bridgeDelegate = new ObjectPool.BridgeDelegate(ActiveBridge);
		if(coin != null)
		{
			// Each child of coin is a spawn slot. With no coin object or no children, coinCount
			// stays 0 and the arrays stay null.
			coinCount = coin.transform.GetChildCount();
		}
		if(coinCount > 0)
		{
			coinLocs = new Transform[coinCount];
			coins = new GameObject[coinCount];
			for(int i=0;i<coinCount;i++)
			{
				coinLocs[i] = coin.transform.GetChild(i);
			}
			
		}
		
	}
	
	private GameObject[] coins;
	private GameObject skillObj;
	public void ShowCoins(bool show,bool isNotRandom)
	{
		if(show)
		{
			float xValue = 0f;
			if(isNotRandom)
			{
				xValue = 0f;
			}else{
				// One offset is shared by the whole row. With shiftWidth 2 and a draw of 0.5,
				// every coin moves 1 unit along its slot's right axis.
				xValue = Random.Range(-1f,1f)  * shiftWidth;
			}

			for(int i=0;i<coinCount;i++)
			{
				coins[i] = ObjectPool.self.getObject("coin");
				coins[i].transform.position = coinLocs[i].transform.position + xValue * coinLocs[i].transform.right;
				coins[i].SetActiveRecursively(true);
			}
			
		}
	}
	
	public void ShowSkill(bool show)
	{
		if(show)
		{
			// Picks by cumulative weight: with weights 10, 20, 30 and 40, a draw of 35 falls past
			// 30 and below 60, giving "skill4". When all weights are 0 the draw is 0, no branch
			// matches and nothing is shown.
			float totalProbability = buttoncontrol.self.CoinProbability + buttoncontrol.self.MagnetProbability + buttoncontrol.self.AccelerationProbability + buttoncontrol.self.InvincibleProbability;
			float xValue = Random.Range(0,totalProbability);
			int _random = -1;

			if (xValue < buttoncontrol.self.CoinProbability) {
				_random = 1;
			} else if (xValue < buttoncontrol.self.CoinProbability + buttoncontrol.self.MagnetProbability) {
				_random = 2;
			} else if (xValue < buttoncontrol.self.CoinProbability + buttoncontrol.self.MagnetProbability + buttoncontrol.self.AccelerationProbability) {
				_random = 4;
			} else if (xValue < totalProbability) {
				_random = 3;
			}

			if (_random == -1)return;
			
			skillObj= ObjectPool.self.getObject("skill"+_random);
			skillObj.transform.position = skill.transform.position;
			skillObj.transform.rotation = skill.transform.rotation;
			
			skillObj.SetActiveRecursively(true);
		}
	}
	public void ShowLetter(GameObject tempLetter,bool flag)
	{
			if(flag)
			{
					// Letters are instantiated rather than pooled, and each one sits at the letter
					// anchor's origin.
					letterObj = Instantiate(tempLetter) as GameObject;
					letterObj.transform.parent = letter.transform;
					letterObj.transform.localPosition = Vector3.zero;
					letterObj.transform.rotation = letter.transform.rotation;
					letterObj.SetActiveRecursively(true);
			}
	}
	
	public void ShowTreasureBox(bool show)
	{
		if(show)
		{
			// Uses the same anchor and the same skillObj field as ShowSkill.
			skillObj = ObjectPool.self.getObject("treasure box");
			skillObj.transform.position = skill.transform.position;
			skillObj.transform.rotation = skill.transform.rotation;
			
			skillObj.SetActiveRecursively(true);
		}
	}
	
	private ObjectPool.BridgeDelegate bridgeDelegate;
	private void ActiveBridge(bool active)
	{
		if(bridge == null)return;
		bridge.active = active;
	}
	
	void OnEnable()
	{
		if(buttoncontrol.self != null)
		{
			// Matches the current showBridge setting on enable, before subscribing for later
			// changes.
			ActiveBridge(buttoncontrol.self.showBridge);
		}
        if (ObjectPool.self != null)
        {
            ObjectPool.self.bridgeDelegate += bridgeDelegate;
        }
        other.SetActiveRecursively(true);
	}
	void OnDisable()
	{
		ObjectPool.self.bridgeDelegate -= bridgeDelegate;
		for(int i=0;i<coinCount;i++)
		{
			if(coins[i] !=  null)
			{
				ObjectPool.self.addObject(coins[i]);
				// The reference is cleared so a later disable does not add the same coin to the
				// pool twice.
				coins[i] = null;
			}
		}
		
		if(skillObj !=null)
		{
			ObjectPool.self.addObject(skillObj);
			skillObj = null;
		}
		
		if(letterObj != null)
		{
			Destroy(letterObj);
			letterObj = null;
		}
	}
}
