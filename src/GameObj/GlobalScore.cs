/*
 * Holds one player's name and score as a plain data pair.
 */
namespace GameObj
{
    public class GlobalScore
    {
        public string User { get; set; }
        public float Score { get; set; }
    }
}
