<%@ WebService Language="C#" Class="ALServices.ALDAMWS" %>
