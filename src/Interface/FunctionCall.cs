namespace PowerSuite.ApplicationBase.Interface
{
    /// <summary>
    /// A function of one argument, as used for the CanExecute delegates of commands.
    /// </summary>
    public delegate TResult FunctionCall<T, TResult>(T arg);
}
