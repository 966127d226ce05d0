/*
 * Chooses whether generated combinatorial collections may repeat elements; WithoutRepetition is 0.
 */
namespace Facet.Combinatorics {

	public enum GenerateOption {
		WithoutRepetition = 0,
		WithRepetition = 1
	}

}
