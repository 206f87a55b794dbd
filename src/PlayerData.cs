[System.Serializable]
public class PlayerData
{
    public int stage;
    public int selstage;
    /// <summary>
    /// The special stage being played, counted from 1; 0 when none.
    /// </summary>
    public int specialstage;
    public bool showcomix;
    public int money;
    public int eventid;
    public int winstreakcount;
    /// <summary>
    /// Index of today's reward in the daily-bonus calendar.
    /// </summary>
    public int dailybonusday;
    public int topdailybonusreward;
    public int surpriceday;
    public int countopengotcha1;
    public int cycleopengotcha1;
    public int timeopengotcha1;

    public void SetDefault()
    {
        stage = 0;
        selstage = 0;
        specialstage = 0;
        showcomix = false;
        money = 0;
        eventid = -1;
        winstreakcount = 0;
        dailybonusday = 0;
        topdailybonusreward = 0;
        surpriceday = 0;
        countopengotcha1 = 0;
        cycleopengotcha1 = 0;
        timeopengotcha1 = 0;
    }

    /// <summary>
    /// The starting values that the constants table gives.
    /// </summary>
    public void GetConst()
    {
        money = TableMgr.GetConst("startmoney");
    }

    public int GetPlayStage()
    {
        return specialstage > 0 ? specialstage : stage;
    }
}
