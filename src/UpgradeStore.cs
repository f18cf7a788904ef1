/*
 * Runs the skill upgrade screen for seven LevelItem records, each paired with an UpgradeItemSet
 * row. Four items are priced from the levelCost tables and three from the delayCost tables. The
 * public handlers pick the item, row and table. An upgrade charges the price for the current
 * level, raises Level by one up to 5, updates the shared mission records, refreshes the row with
 * the next price and logs the level. OnEnable redraws every row, choosing the table by each item's
 * LevelType.
 */
using UnityEngine;

public class UpgradeStore : MonoBehaviour
{
    public UpgradeItemSet set20010;
    public UpgradeItemSet set20011;
    public UpgradeItemSet set20012;
    public UpgradeItemSet set20013;

    public UpgradeItemSet set20033;
    public UpgradeItemSet set20034;
    public UpgradeItemSet set20035;

    public AudioSource levelupSource;
    public void upgrade20010() {
        upgrade(PersistValues.item20010, set20010);
    }
    public void upgrade20011() {
        upgrade(PersistValues.item20011, set20011);
    }
    public void upgrade20012() {
        upgrade(PersistValues.item20012, set20012);
    }
    public void upgrade20013() {
        upgrade(PersistValues.item20013, set20013);
    }

    public void upgrade20033() {
        upgradeDelay(PersistValues.item20033, set20033);
    }

    public void upgrade20034() {
        upgradeDelay(PersistValues.item20034, set20034);
    }
    public void upgrade20035() {
        upgradeDelay(PersistValues.item20035, set20035);
    }

    /// <summary>
    /// Levels run from 0 to 5, and at 5 nothing happens. Cost and currency come from the current
    /// level; for example, Level 2 pays levelCost[2] in levelCostType[2] and becomes Level 3. A
    /// shortfall shows the missing amount and returns with nothing changed. A currency other than
    /// gold or diamond charges nothing and only refreshes the row and logs.
    /// </summary>
    void upgrade(LevelItem item, UpgradeItemSet _set) {
        int level = item.Level;
        if (level >= 5) {
            return;
        }
        int cost = LevelItem.levelCost[level];
        MoneyTypeEnum type = LevelItem.levelCostType[level];
        if (type == MoneyTypeEnum.gold) {
            int has = PersistValues.getGold();
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                PersistValues.addGold(-cost);
                level++;
                //play udgraded sound
                levelupSource.Play();
                // Level is stored only after the payment succeeds.
                item.Level = level;

                // Mission 10027 completes on the first upgrade of any item. Reaching level 5
                // completes 10028 and counts toward 10029. Mission 10029 completes when its
                // counter equals its Progress.
                if (PersistValues.mission10027.Complete == 0) {
                    PersistValues.mission10027.Complete = 1;
                }

                if (level == 5) {
                    if (PersistValues.mission10028.Complete == 0) {
                        PersistValues.mission10028.Complete = 1;
                    }

                    PersistValues.mission10029.CurrentProgress+= 1;
                    if (PersistValues.mission10029.CurrentProgress == PersistValues.mission10029.Progress && PersistValues.mission10029.Complete == 0) {
                        PersistValues.mission10029.Complete = 1;
                    }
                }
                
            }
        }
        if (type == MoneyTypeEnum.diamond) {
            int has = PersistValues.getDiamond();
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                PersistValues.addDiamond(-cost);
                level++;
                //play udgraded sound
                levelupSource.Play();
                item.Level = level;

                if (PersistValues.mission10027.Complete == 0) {
                    PersistValues.mission10027.Complete = 1;
                }

                if (level == 5) {
                    if (PersistValues.mission10028.Complete == 0) {
                        PersistValues.mission10028.Complete = 1;
                    }

                    PersistValues.mission10029.CurrentProgress += 1;
                    if (PersistValues.mission10029.CurrentProgress == PersistValues.mission10029.Progress && PersistValues.mission10029.Complete == 0) {
                        PersistValues.mission10029.Complete = 1;
                    }
                }
            }
        }
        // Refreshes the row with the price for the new level. At level 5 UpdateValue ignores price
        // and type, but both tables still need an entry at index 5.
        _set.UpdateValue(LevelItem.levelCost[level], LevelItem.levelCostType[level], level, item.Description, item.Infos);
        Statistics.SkillLevel(item.Id, item.Level);
    }

    /// <summary>
    /// Same flow as upgrade, but prices come from delayCost and delayPriceType. UpdateContent uses
    /// these tables for items whose LevelType is not normal.
    /// </summary>
    void upgradeDelay(LevelItem item, UpgradeItemSet _set) {
        int level = item.Level;
        if (level >= 5) {
            return;
        }
        int cost = LevelItem.delayCost[level];
        MoneyTypeEnum type = LevelItem.delayPriceType[level];
        if (type == MoneyTypeEnum.gold) {
            int has = PersistValues.getGold();
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                PersistValues.addGold(-cost);
                level++;
                //play udgraded sound
                levelupSource.Play();
                item.Level = level;

                if (PersistValues.mission10027.Complete == 0) {
                    PersistValues.mission10027.Complete = 1;
                }
                if (level == 5) {
                    if (PersistValues.mission10028.Complete == 0) {
                        PersistValues.mission10028.Complete = 1;
                    }
                    
                    PersistValues.mission10029.CurrentProgress++;
                    if (PersistValues.mission10029.CurrentProgress == PersistValues.mission10029.Progress && PersistValues.mission10029.Complete == 0) {
                        PersistValues.mission10029.Complete = 1;
                    }
                }
                
                
            }
        }
        if (type == MoneyTypeEnum.diamond) {
            int has = PersistValues.getDiamond();
            if (has < cost) {
                NoMoneyDialog.self.show(cost - has, type);
                return;
            } else {
                PersistValues.addDiamond(-cost);
                level++;
                //play udgraded sound
                levelupSource.Play();
                item.Level = level;
                if (PersistValues.mission10027.Complete == 0) {
                    PersistValues.mission10027.Complete = 1;
                }
                if (level == 5) {
                    if (PersistValues.mission10028.Complete == 0) {
                        PersistValues.mission10028.Complete = 1;
                    }
                    PersistValues.mission10029.CurrentProgress++;
                    if (PersistValues.mission10029.CurrentProgress == PersistValues.mission10029.Progress && PersistValues.mission10029.Complete == 0) {
                        PersistValues.mission10029.Complete = 1;
                    }
                }
                
            }
        }
        // As in upgrade, the delay tables must have an entry at index 5.
        _set.UpdateValue(LevelItem.delayCost[level], LevelItem.delayPriceType[level], level, item.Description, item.Infos);
        Statistics.SkillLevel(item.Id, item.Level);
    }

    /// <summary>
    /// Redraws all seven rows each time the screen is enabled, so levels bought elsewhere show
    /// correctly.
    /// </summary>
    void OnEnable() {
        UpdateContent(PersistValues.item20010, set20010);
        UpdateContent(PersistValues.item20011, set20011);
        UpdateContent(PersistValues.item20012, set20012);
        UpdateContent(PersistValues.item20013, set20013);
        UpdateContent(PersistValues.item20033, set20033);
        UpdateContent(PersistValues.item20034, set20034);
        UpdateContent(PersistValues.item20035, set20035);
    }

    /// <summary>
    /// The price table is chosen by LevelType, not by the handler that was used. An item's
    /// LevelType must therefore agree with the handler wired to its row, or the shown price will
    /// differ from what is charged.
    /// </summary>
    void UpdateContent(LevelItem _item, UpgradeItemSet _set) {
        int level = _item.Level;
        if (_item.LevelType == LevelTypeEnum.normal) {
            _set.UpdateValue(LevelItem.levelCost[level], LevelItem.levelCostType[level], level, _item.Description, _item.Infos);
        } else {
            _set.UpdateValue(LevelItem.delayCost[level], LevelItem.delayPriceType[level], level, _item.Description, _item.Infos);
        }
    }
}
