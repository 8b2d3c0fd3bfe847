/*
 * Defines MainExitCallback, a delegate type taking no arguments and returning nothing.
 */
namespace SOLVIVIA.FendeNix
{
    public delegate void MainExitCallback();  
}
