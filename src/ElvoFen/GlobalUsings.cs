// The game names the protocol classes without "ElvoFen." in files that do not import the namespace
// (ValueArray, ValueBool, Item, Rank, ...); a class of the same name in the global namespace still wins.
global using ElvoFen;
