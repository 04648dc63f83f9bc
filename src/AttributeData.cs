/// <summary>
/// Running total of stats, e.g. the sum of all equipment a hero wears.
/// </summary>
public class AttributeData
{
    private AttributeStruct m_attributes;

    public AttributeStruct Attributes
    {
        get { return m_attributes; }
    }

    public void AddValue(AttributeStruct value)
    {
        m_attributes = m_attributes + value;
    }
}
