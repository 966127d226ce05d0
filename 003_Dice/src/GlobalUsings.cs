// The game board and gift screens name the die skin without its Themes namespace.
global using DieSkinHolder = Dice.Client.Themes.DieSkinHolder;
