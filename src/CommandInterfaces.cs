/// <summary>
/// Command contracts: a conditional command with a Can check and two execute forms, an executor
/// typed to an ICommand, and a command returning a result.
/// </summary>
public interface ICommandConditional {

    bool Can();
    void Execute();

    bool ImprovedExecute();
}

public interface ICommandExecutor<TCommand> where TCommand : ICommand {
    void Execute(TCommand command);
}

public interface ICommandImproved<T> {
    T Execute();
}
