/// <summary>
/// The playable cars; 0 is no car.
/// </summary>
public enum CarID
{
    None,
    Buggy,
    Truck,
    Taxi,
    PoliceCar,
    MonsterTruck
}
