/*
 * Contract for computing a checksum, as a string, from a string value.
 */
namespace Quatemex.Base.Maths {

    public interface ICheckSumCalculator {

        string CalculateCheckSum(string value);
    }
}
