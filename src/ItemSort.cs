/*
 * Stacks the item transforms downward from the first one, with a wider gap below the selected item
 * and special gaps around a title row. The layout is recomputed in LateUpdate only when flagged.
 */
using UnityEngine;

public class ItemSort : MonoBehaviour {

    public Transform[] itemAll;

    public float smallDistance = 50f;
    public float bigDistance = 65f;
    public float titleDistance = 30f;
    public int titleIndex = 5;
    public float dis0 = 20f;
    public float dis1 = -10f;
    private int index = 0;	
	private float tempDistance;
	
	void Awake () {
		this.tempDistance = this.smallDistance;
	}

    void OnEnable() {
        this.Reset();
    }
	
	void LateUpdate () {
		if(isUpdate) {
			isUpdate = false;
			// Each pass places item i+1 below item i, so changing one gap shifts every later item.
			// Branches are tried in order: item 0 always gets smallDistance - 5 (45 with
			// defaults), so selecting item 0 never widens its gap, and the selected index wins
			// over the title rows.
			for(int i = 0; i != this.itemAll.Length - 1; i++) {
				if(i == 0) {
                    this.itemAll[1].localPosition = this.itemAll[0].localPosition 
                                                    - new Vector3(0f, this.smallDistance - 5f, 0f);
				} else if(i == this.index) {
                    this.itemAll[i + 1].localPosition = this.itemAll[i].localPosition 
                                                        - new Vector3(0f, this.tempDistance, 0f);
				} else if(i == this.titleIndex) {
					this.itemAll[i + 1].localPosition = this.itemAll[i].localPosition 
                                                        - new Vector3(0f, this.titleDistance + this.dis0, 0f);
                } else if(i == this.titleIndex + 1) {
                    this.itemAll[i + 1].localPosition = this.itemAll[i].localPosition
                                                        - new Vector3(0f, this.titleDistance + this.dis1, 0f);
				} else {
                    this.itemAll[i + 1].localPosition = this.itemAll[i].localPosition 
                                                        - new Vector3(0f, this.smallDistance, 0f);
				}
			}
		}
	}
	
	/// <summary>
	/// Starts true so the first LateUpdate lays out the list.
	/// </summary>
	bool isUpdate = true;
	
	public void SetItemPosition(string tempName)
	{
        // If no name matches, index keeps its previous value but the gap still becomes
        // bigDistance.
        for (int i = 0; i != this.itemAll.Length; i++)
        {
            if (this.itemAll[i].gameObject.name == tempName)
            {
                this.index = i;
                break;
            }
        }
        this.isUpdate = true;
        this.tempDistance = this.bigDistance;
	}
	
	public void Reset()
	{
		this.isUpdate = true;
		this.tempDistance = this.smallDistance;
	}
}
