/*
 * Carries one planned road piece from roadManager to MapManager. Tag is the ObjectPool key and is
 * also searched for "turn" and "both". The Show flags and LetterObj decide which coins, power-up,
 * treasure box and letter prefab RoadUtil places after the piece is activated.
 */
using UnityEngine;

public class NewRoadInfo
{
		private string tag;
		private Vector3 location;
		private Quaternion rot;
		private bool showCoin;
		private bool showSkill;
		private bool showTreasureBox;

		public Vector3 Location {
				set {
						location = value;
				}
				get {
						return location;
				}
		}

		public Quaternion Rot {
				set {
						rot = value;
				}
				get {
						return rot;
				}
		}

		public bool ShowCoin {
				set {
						showCoin = value;
				}
				get {
						return showCoin;
				}
		}

		public bool ShowSkill {
				set {
						showSkill = value;
				}
				get {
						return showSkill;
				}
		}

		public bool ShowLetter
		{
				set;
				get;
		}
		public GameObject LetterObj
		{
				set;
				get;
		}
		

		public string Tag {
				set {
						tag = value;
				}
				get {
						return tag;
				}
		}

		public bool ShowTreasureBox {
				set {
						showTreasureBox = value;
				}
				get {
						return showTreasureBox;
				}
		}
		
		
		
}
