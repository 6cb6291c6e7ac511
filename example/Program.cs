using System;

// The start: the home menu, then one command a line from standard input until it ends.
Host.Start();
Console.WriteLine(Host.Labels());
string line;
while ((line = Console.ReadLine()) != null) {
	if (line.Trim().Length == 0) {
		continue;
	}
	Console.WriteLine("> " + line.Trim());
	Host.Run(line.Trim());
	Console.WriteLine(Host.Labels());
}
