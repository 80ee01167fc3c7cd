/// <summary>
/// Stage commands: quit, restart, pause and resume.
/// </summary>
public enum GameStageCommand
{
	QUIT = 0, 
	RESTART = 1,
	PAUSE = 2,
    RESUME = 3 
};
