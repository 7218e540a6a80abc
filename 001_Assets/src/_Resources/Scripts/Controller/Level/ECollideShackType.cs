// What a car hit, for the camera shake.
public enum ECollideShackType
{
    ECollideSaid,
    ECollideCar,
    ECollideFrction,
}
