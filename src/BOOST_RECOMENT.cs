// The boost the level-start screen recommends.
public enum BOOST_RECOMENT
{
    NONE,
    X2,
    PAN,
    TIME
}
