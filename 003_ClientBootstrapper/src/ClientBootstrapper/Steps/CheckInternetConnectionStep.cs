/*
 * Declares a step type whose public Run method takes no arguments and returns nothing.
 */
namespace ClientBootstrapper.Steps
{
    public class CheckInternetConnectionStep
    {
        public void Run()
        {

        }
    }
}
