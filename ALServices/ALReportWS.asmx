<%@ WebService Language="C#" Class="ALServices.ALReportWS" %>
