/// <summary>
/// State of the main quest. The server's task states 0 (accepted), 1 (done, reward not taken)
/// and 2 (finished) are these values minus 2.
/// </summary>
public enum Task_State
{
    enable_apply = 0,   // level too low to take it
    able_apply = 1,     // can be taken
    already_apply = 2,  // taken, in progress
    finish_no_reward = 3,
    finished = 4,
    unactivated = 5,
    acceptted = 6,
    unable_apply = 7,
}
