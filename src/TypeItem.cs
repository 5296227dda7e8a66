/// <summary>
/// The items' names, which name their prefabs (Items/), icons (Icons/) and recipe tables. An
/// item's id is its value plus one.
/// </summary>
public enum TypeItem
{
    Knife = 0,
    Lingonberry = 1,
    Banana = 2,
    Torch = 3,
    Jar = 4,
    TealBush = 5,
    BarkPile = 6,
    Stone = 8,
    Branch = 9,
    BonFire = 11,
    CookingPot = 12,
    SharpStick = 14,
    BurnStick = 15,
    Bricks = 16,
    Axe = 18,
    PickAxe = 19,
    Arrow = 20,
    FlyAgaric = 24,
    DeathCap = 25,
    Blackberry = 27,
    Soup = 28,
    Mushroom = 29,
    DogFood = 30,
    Bucket = 31
}
