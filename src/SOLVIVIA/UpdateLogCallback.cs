/*
 * Defines void delegates carrying a log string, or a port number, description and total port
 * count.
 */
namespace SOLVIVIA
{
    public delegate void UpdateLogCallback(string Information);
    public delegate void UpdatePortCallback(int portNumber, string portDescription, int totalPortsQty);
}
