// Main type of a car in the car config (players' cars, enemy cars).
public enum CarSelectionType
{
    ENEMY,
}
