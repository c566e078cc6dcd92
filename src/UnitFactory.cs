/// <summary>
/// Builds a unit of the concrete class matching unitType, falling back to UnitBase for other types.
/// The unit then initialises itself from data and is attached to the scene at its born position
/// through SceneUtils.AddUnit. The final cast to TC throws InvalidCastException if TC does not
/// match the class built, for example when asking for Prop with UnitType.Bomb.
/// </summary>
public class UnitFactory : Singleton<UnitFactory>
{
    public TC CreateUnit<TC, TD>(UnitType unitType, TD data) where TC : UnitBase
    {
        UnitBase unit = null;
        switch (unitType)
        {
            case UnitType.Hero:
            {
                unit = new Hero(unitType);
                break;
            }
            case UnitType.Player:
            {
                unit = new Player(unitType);
                break;
            }
            case UnitType.Npc:
            {
                unit = new Npc(unitType);
                break;
            }
            case UnitType.FixedNpc:
            {
                unit = new FixedNpc(unitType);
                break;
            }
            case UnitType.Explode:
            {
                unit = new Explode(unitType);
                break;
            }
            case UnitType.NpcExplode:
            {
                unit = new NpcExplode(unitType);
                break;
            }
            case UnitType.Prop:
            {
                unit = new Prop(unitType);
                break;
            }
            case UnitType.Bomb:
            {
                unit = new Bomb(unitType);
                break;
            }
            default:
            {
                unit = new UnitBase(unitType);
                break;
            }
        }

        unit.InitData(data);
        Singleton<SceneUtils>.Instance.AddUnit(unit);

        return (TC)unit;
    }
}
