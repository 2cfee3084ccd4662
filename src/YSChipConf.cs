/// <summary>
/// An empty record type with no fields and no Read method.
/// </summary>
public class YSChipConf {

	public YSChipConf() {

	}
}
