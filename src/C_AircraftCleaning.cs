/// <summary>
/// Runs the aircraft cleaning (stage 5) as the repair stage runs: the hint arrows point at this object,
/// and one tap on it finishes the stage.
/// </summary>
public class C_AircraftCleaning : C_RepairAircraftController
{
    protected override int NextStage => 6;
}
