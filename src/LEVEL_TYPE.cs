// Whether a level's goal is timed or a number of customers.
public enum LEVEL_TYPE
{
    TIME_LIMIT,
    CUSTOMER_LIMIT
}
