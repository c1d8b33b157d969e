/// <summary>
/// Ŭ  ϳҿ ٴ   ߰ ־ Ʈ°  뵵.
/// trigger, action, param Ʈ ٵ Ʈ.* Ŭ Ȯ  Ÿ  .
/// 忡  Ʈ µ Ÿ   .
/// </summary>

public class Typelists
{
    // Trigger    ǵ: Ŭ     Ŭ  غ.
    public static Typelist trigger;
    public static Typelist action;
    public static Typelist objectParam;
    public static Typelist tweeningParam;
    public static Typelist character;
    public static Typelist missions;

    public static void BuildMission()
    {
        // Built apart from Build, so missions are only filled when this is called.
        missions = new Typelist(typeof(GameMissionEvent), "Mission");
    }

    public static void Build()
    {
        trigger = new Typelist(typeof(EventTrigger), "Trigger");
        action = new Typelist(typeof(EventAction), "Action");
        objectParam = new Typelist(typeof(ObjectParam), "Param");
        tweeningParam = new Typelist(typeof(TweeningParam), "Param");

        // Null keeps the full type names for characters.
        character = new Typelist(typeof(Character), null);
    }
}
