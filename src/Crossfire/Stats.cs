namespace Crossfire
{
    //Hold on to all stats
    public class Stats
    {
        //Current highest wave
        public int high_wave;
        public int high_wave_hyper;
        public long high_score;
        public long high_score_hyper;

        public Stats()
        {
        }

        //Add the score, return true if high score
        public bool AddScore(long score, bool hyper)
        {
            if (hyper)
            {
                if (score > high_score_hyper)
                {
                    high_score_hyper = score;
                    return true;
                }
            }
            else
            {
                if (score > high_score)
                {
                    high_score = score;
                    return true;
                }
            }
            return false;
        }
    };
}
