/*
 * Three medicine kinds numbered from 0; COUNT is 3, their number.
 */
namespace GlobalDef
{
	public enum MedicineType
	{
		SHANGXIANGLU,
		DIAOCHANLEI,
		XINGHUAJIU,

		COUNT
	}
}
