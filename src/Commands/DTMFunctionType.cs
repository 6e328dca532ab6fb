/*
 * Kinds of node that the function helper tree builds.
 */
namespace PowerSuite.ApplicationBase.Module.Commands {
    public enum DTMFunctionType { Functions, StandardFunctions, Function, StandardFunction, Document }

}
