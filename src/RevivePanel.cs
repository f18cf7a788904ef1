/*
 * Revive screen shown after death. ClickContinue pays the diamond price and revives, or opens the
 * payment panel when diamonds are short. ClickSkip closes the panel and resets after death.
 * GetPoints places the three cards face down at their pivots and starts Shuffle, which reveals and
 * hides the middle card with RollCard, then swaps random pairs through MoveCard at rising speeds,
 * and at the end shows the tap label and remove button.
 */
using UnityEngine;
using System.Collections;

public class RevivePanel : MonoBehaviour {
	
	public static RevivePanel self;
		
	private string card_bg = "card bg";
	private string card_right = "card a";
	private string card_wrong1 = "card 2";
	private string card_wrong2 = "card 8";

	public UIImageButton cardButton1;
	public UIImageButton cardButton2;
	public UIImageButton cardButton3;

	public UIImageButton removeButton;

	public UIImageButton skipButton;
	public UIImageButton continueButton;
	
	public UILabel removeCardLabel;
	
	public GameObject tapLabel;
	
	public Transform[] cards;
	public Transform[] pivots;
	
	public GameObject revivePayPanel;
	
	public AudioSource shuffleCardSource;
	
	public AudioSource lifesSource;
	
	public UILabel coinLabel;
	
	public UILabel diamondLabel;
	
	void Awake(){
		
		self = this;
	}
	
	void ClickCard1(){
	}
	
	void ClickCard2(){
	}
	
	void ClickCard3(){
	}
	
	void PayByTom(){
	}

	/// <summary>
	/// Hides the payment panel and hands a payment request to buttoncontrol.
	/// </summary>
	public void Revive(){
		Debug.Log("send 64");
		revivePayPanel.SetActiveRecursively(false);
		buttoncontrol.self.PayByTom(64);
	}
	
	void ClickContinue() {
		// With too few diamonds, the countdown is stopped and the payment panel shown, and nothing
		// is charged.
		if (PersistValues.getDiamond() < PersistValues.ContinuePrice) {
			buttoncontrol.self.CardPanel();
			this.revivePayPanel.SetActiveRecursively(true);
			buttoncontrol.self.StopDownRevivePanel();
			return;
		} else {
			PersistValues.addDiamond(-PersistValues.ContinuePrice);
			buttoncontrol.self.StopDownRevivePanel();
			buttoncontrol.self.CardPanel();
			buttoncontrol.self.Revive();
		}
	}
	
	void ClickRemoveCard(){
	}
	
	void ClickSkip(){
		
		buttoncontrol.self.StopDownRevivePanel();
		buttoncontrol.self.CardPanel();
		buttoncontrol.self.deadReset();
	}
	
	IEnumerator GetPoints(){
		
		yield return new WaitForSeconds(0.65f);
		// Needs at least three entries in both cards and pivots.
		for(int i = 0 ; i < 3 ; i++){
			cards[i].position = pivots[i].position;
			// A 180 degree turn around y shows the back of the card.
			cards[i].rotation = Quaternion.Euler(0,180,0);
		}
		StartCoroutine(Shuffle());
	}
	
	void OnEnable(){
	}
	
	IEnumerator Shuffle(){
		yield return new WaitForSeconds(0.8f);
		// The middle card with cardButton2 is flipped to the right face, held for a second, then
		// flipped back.
		yield return StartCoroutine(RollCard(cards[1], cardButton2, card_right));
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(RollCard(cards[1], cardButton2, card_bg));
		
		int count = 1;
		// count runs from 1 to 14, giving 14 swaps at speeds from 4.1 up to 5.4.
		while(count < 15){
			int ran1 = Random.Range(0, cards.Length);
			
			int ran2 = ran1;
			
			// Draws again until two different cards are chosen, which needs at least two cards to
			// end.
			while(ran1 == ran2){
				ran2 = Random.Range(0, cards.Length);
			}
			
			yield return StartCoroutine(MoveCard(cards[ran1], cards[ran2], 4 + 0.1f * count++));
		}
		
		tapLabel.SetActiveRecursively(true);
		removeButton.gameObject.SetActiveRecursively(true);

		shuffleCardSource.Stop();
	}
		
	IEnumerator MoveCard(Transform _card1, Transform _card2, float _speed){
		float factor = 0;
		Vector3 _pos1 = _card1.position;
		Vector3 _pos2 = _card2.position;
		// At speed 4 and 60 frames per second, factor grows by about 0.067 a frame, so a swap
		// takes about 15 frames. Lerping from the current position toward the target eases each
		// move, and the last step with factor above 1 lands exactly on it.
		while(factor <= 1){
			factor += Time.deltaTime * _speed;
			_card1.position = Vector3.Lerp(_card1.position, _pos2, factor);
			_card2.position = Vector3.Lerp(_card2.position, _pos1, factor);
			yield return 0;
		}
		shuffleCardSource.Play();

	}
	
	IEnumerator RollCard(Transform _card, UIImageButton _button, string _name){
		
		// Clamping to 1..179 lets the loop start even when the card sits exactly at 0 or 180.
		// Above 90 the card turns toward 0, otherwise toward 180.
		int factor = (int)_card.rotation.eulerAngles.y;
		factor = Mathf.Clamp(factor, 1, 179);
		int speed = 2;
		int target = 180;
		if(factor > 90){
			speed = -speed;
			target = 0;
		}
		
		int preFactor = factor;
		while(factor > 0 && factor < 180){
			// At 60 frames per second, 180 * 0.0167 * 2 gives about 6 degrees a frame, so a half
			// turn takes about 15 frames.
			factor += (int)(180 * Time.deltaTime * speed);
			
			factor = Mathf.Clamp(factor, 0, 180);
			
			// The sprite swaps when the angle crosses 90, where the card is edge-on and the change
			// cannot be seen.
			if(preFactor <= 90 && factor >= 90 || preFactor >= 90 && factor <= 90){
				ChangeSprite(_button, _name);
			}
			
			_card.rotation = Quaternion.Euler(new Vector3(0, factor, 0));
			yield return 0;
			
			preFactor = factor;
		}
	}
	
	void ChangeSprite(UIImageButton _button, string _name){
		// Without a target sprite there is nothing to rename, so it logs and returns.
		if(_button.target == null){
			Debug.Log("target is null");
			return;
		}
		_button.target.spriteName = _name;
		_button.target.MakePixelPerfect();
	}
}
