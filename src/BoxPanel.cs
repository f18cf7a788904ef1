/*
 * Plays a chest opening and pays one weighted random prize. Enabling the panel shows the box and
 * starts ShakeBox; after a 1.5 s shake, ShowResult swings the lid, draws a prize, sets curResult
 * and hands it to ScaleResult, which shows it, resets the box and deactivates the panel. Prizes
 * are gold, or an unlock or fragment for item20036 or item20037, all kept in PersistValues.
 */
using UnityEngine;
using System.Collections;

public class BoxPanel : MonoBehaviour {
	
	public Transform boxOpen;
	
	/// <summary>
	/// Weights for the ten slots in draw order: six gold amounts (100 to 2000), then unlock and
	/// fragment for item20036, then the same for item20037. With all slots open they sum to 1000.
	/// </summary>
	public static int[] probabilities = new int[]{180,220,100,68,20,10,1,200,1,200};
	
	public UISprite resultSprite;
	
	public TweenPosition tween;
	
	public UILabel goldMountLabel;
	
	public GameObject others;
	
	public GameObject box;
	public GameObject[] resultObjs;
	
	private GameObject curResult;
	
	public AudioSource treasureChestSource;
	
	public GameObject storePanel;
	
	void ShakeBox(){
		tween.enabled = true;
		StartCoroutine(OpenBox());
	}
	
	IEnumerator OpenBox(){
		yield return new WaitForSeconds(1.5f);
		tween.enabled = false;
		StartCoroutine(ShowResult());
	}
	
	IEnumerator ShowResult(){
		treasureChestSource.Play();
		// open the box
		float openTime = 0;
		Vector3 originAngle = boxOpen.localRotation.eulerAngles;
		while(openTime < 1.0f){
			openTime += Time.deltaTime;
			boxOpen.localRotation = Quaternion.Euler(originAngle.x - 120 * openTime, originAngle.y, originAngle.z);
			yield return 1;
		}
		
		// show result
		int total = 0;
		total += probabilities[0];
		total += probabilities[1];
		total += probabilities[2];
		total += probabilities[3];
		total += probabilities[4];
		total += probabilities[5];
		// A character's two slots count only while it is locked or short of its fragment price.
		// This test must match the one in GetProbabilities, or the bounds would drift from total.
		if(PersistValues.item20036.Unlocked == 0 || PersistValues.item20031.Count < PersistValues.item20036.Price){
			total += probabilities[6];
			total += probabilities[7];
		}
		if(PersistValues.item20037.Unlocked == 0 || PersistValues.item20032.Count < PersistValues.item20037.Price){
			total += probabilities[8];
			total += probabilities[9];
		}
		
		// With all slots open, ran below 180 pays 100 gold, below 400 pays 200, 500 pays 400, 568
		// pays 500, 588 pays 1000, 598 pays 2000. 598 itself unlocks item20036, 599–798 adds a
		// item20031 fragment, 799 unlocks item20037, and 800–999 adds a item20032 fragment.
		int ran = Random.Range(0,total);
		if(ran < GetProbabilities(1)){
			PersistValues.addGold(100);
			goldMountLabel.text = "X"+100;
			curResult = resultObjs[4];
			StartCoroutine(ScaleResult(originAngle));
		}else{
			if(ran < GetProbabilities(2)){
				PersistValues.addGold(200);
				goldMountLabel.text = "X"+200;
				curResult = resultObjs[4];
				StartCoroutine(ScaleResult(originAngle));
			}else{
				if(ran < GetProbabilities(3)){
					PersistValues.addGold(400);
					goldMountLabel.text = "X"+400;
					curResult = resultObjs[4];
					StartCoroutine(ScaleResult(originAngle));
				}else{
					if(ran < GetProbabilities(4)){
						PersistValues.addGold(500);
						goldMountLabel.text = "X"+500;
						curResult = resultObjs[4];
						StartCoroutine(ScaleResult(originAngle));
					}else{
						if(ran < GetProbabilities(5)){
							PersistValues.addGold(1000);
							goldMountLabel.text = "X"+1000;
							curResult = resultObjs[4];
							StartCoroutine(ScaleResult(originAngle));
						}else{
							if(ran < GetProbabilities(6)){
								PersistValues.addGold(2000);
								goldMountLabel.text = "X"+2000;
								curResult = resultObjs[4];
								StartCoroutine(ScaleResult(originAngle));
							}else{
								// An excluded character's slots have zero width, so no ran reaches
								// its tests. For example, with item20036 complete, total is 799
								// and 598–798 go to the item20037 slots.
								if(ran < GetProbabilities(7)){
									if(PersistValues.item20036.Unlocked == 0 || PersistValues.item20031.Count < PersistValues.item20036.Price){
										PersistValues.item20036.Unlocked = 1;
										curResult = resultObjs[0];
										StartCoroutine(ScaleResult(originAngle));
										// Ending here matters because the next test (ran <
										// GetProbabilities(8)) would also pass and pay a second
										// prize.
										yield break;
									}
								}
								if(ran < GetProbabilities(8)){
									if(PersistValues.item20036.Unlocked == 0 || PersistValues.item20031.Count < PersistValues.item20036.Price){
										PersistValues.item20031.Count ++;
										curResult = resultObjs[1];
										StartCoroutine(ScaleResult(originAngle));
										
										// The store's exchange label is refreshed only while the
										// store panel is showing, since a fragment count just
										// changed.
										if(storePanel.active){
											RoleStore.self.FlushExchangeLabel();
										}
										yield break;
									}
								}
								if(ran < GetProbabilities(9)){
									if(PersistValues.item20037.Unlocked == 0 || PersistValues.item20032.Count < PersistValues.item20037.Price){
										PersistValues.item20037.Unlocked = 1;
										curResult = resultObjs[2];
										StartCoroutine(ScaleResult(originAngle));
										yield break;
									}
								}
								if(ran < GetProbabilities(10)){
									if(PersistValues.item20037.Unlocked == 0 || PersistValues.item20032.Count < PersistValues.item20037.Price){
										PersistValues.item20032.Count ++;
										curResult = resultObjs[3];
										StartCoroutine(ScaleResult(originAngle));
										
										if(storePanel.active){
											RoleStore.self.FlushExchangeLabel();
										}
										yield break;
									}
								}
							}
						}					
					}			
				}			
			}
		}
	}
	
	/// <summary>
	/// Sums the first num weights, skipping those of a completed character, so GetProbabilities(10)
	/// equals ShowResult's total.
	/// </summary>
	int GetProbabilities(int num){
		int total = 0;
		for(int i = 0; i != num; i++){
			// The slots of a character already complete are out of the draw, as they are out of its total.
			if((i == 6 || i == 7) && !(PersistValues.item20036.Unlocked == 0 || PersistValues.item20031.Count < PersistValues.item20036.Price)) continue;
			if((i == 8 || i == 9) && !(PersistValues.item20037.Unlocked == 0 || PersistValues.item20032.Count < PersistValues.item20037.Price)) continue;
			total += probabilities[i];
		}
		return total;
	}
	
	/// <summary>
	/// Grows curResult from zero to its stored scale over about a second. It then restores the lid
	/// angle passed in, hides the box and puts the scale back so the next opening starts the same
	/// way. One second later the panel deactivates itself.
	/// </summary>
	IEnumerator ScaleResult(Vector3 boxRot){
		
		curResult.SetActiveRecursively(true);
		
		float scaleTime = 0;
		Vector3 scaleVec = curResult.transform.localScale;
		while(scaleTime <= 1){
			scaleTime += Time.deltaTime;
			curResult.transform.localScale = scaleVec * scaleTime;
			yield return 0;
		}
		
		boxOpen.localRotation = Quaternion.Euler(boxRot);
		box.SetActiveRecursively(false);
		curResult.transform.localScale = scaleVec;
		
		yield return new WaitForSeconds(1);
		
		gameObject.SetActiveRecursively(false);
	}
	
	void OnEnable(){
		others.SetActiveRecursively(false);
		box.SetActiveRecursively(true);
		ShakeBox();
	}
	
}
